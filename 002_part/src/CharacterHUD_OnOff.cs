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
        var enemy = FindObjectsOfType(typeof(CharacterHUD)) as CharacterHUD[];

        foreach (CharacterHUD ua in enemy)
        {
            ua.onOff_Flag = flag;
        }

        (GetComponent(typeof(RadarArrows)) as RadarArrows).enabled = flag;
    }
}
