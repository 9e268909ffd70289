/*
 * Scrolls three water texture offsets over time. Each frame the offset is computed from total
 * elapsed time, so the result does not depend on frame rate.
 */
using System;
using UnityEngine;
[Serializable]
public class UVScroller_water : MonoBehaviour
{
    public float scrollSpeed;
    public UVScroller_water()
    {
        scrollSpeed = 0.1f;
    }

    public virtual void Update()
    {
        float offset = Time.time * scrollSpeed;
        Material material = renderer.material;
        material.SetTextureOffset("_MainTex", new Vector2(offset * 0.5f, offset * 1));
        material.SetTextureOffset("_HeightTex", new Vector2(offset / 2, offset));
        // The foam moves sideways at a quarter of its vertical rate, while the main and height
        // textures move sideways at half.
        material.SetTextureOffset("_FoamTex", new Vector2(offset / 4, offset * 1));
    }
}
