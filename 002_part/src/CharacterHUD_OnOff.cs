/*
 * Shows or hides every CharacterHUD in the scene at once, and enables or disables the RadarArrows
 * component on this same object to match.
 */
using UnityEngine;

[System.Serializable]
public class CharacterHUD_OnOff : MonoBehaviour 
{
    public virtual void CharacterHUD_SetOnOff(bool flag)
    {
        var huds = FindObjectsOfType(typeof(CharacterHUD)) as CharacterHUD[];

        foreach (CharacterHUD hud in huds)
        {
            hud.onOff_Flag = flag;
        }

        (GetComponent(typeof(RadarArrows)) as RadarArrows).enabled = flag;
    }
}
