/*
 * Loads a texture from Resources by name and sets it as the renderer material's main texture.
 */
using UnityEngine;

[System.Serializable]
public class TextureChanger : MonoBehaviour 
{
    public virtual void ChangeTexture(string name)
    {
        Debug.Log("ChangeTexture: " + name);

        renderer.material.mainTexture = Resources.Load(name) as Texture;
    }
}
