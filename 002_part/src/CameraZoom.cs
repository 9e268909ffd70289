/*
 * Eases the field of view toward zoom or normal each frame; StartZoom and EndZoom switch the goal
 * and the easing rate.
 */
using UnityEngine;

[System.Serializable]
public class CameraZoom : MonoBehaviour 
{

    public int zoom = 20;
    public int normal = 60;
    public float smooth = 5;
    bool isZoomed;

    public virtual void Update()
    {
        // Each frame covers deltaTime × smooth of the remaining gap, so at 60 fps with smooth 3
        // that is 5% per frame.
        if (isZoomed)
            camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, zoom, Time.deltaTime * smooth);
        else
            camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, normal, Time.deltaTime * smooth);
    }

    public virtual void StartZoom()
    {
        if (isZoomed == true)
            return;

        isZoomed = true;
        smooth = 1;
    }

    public virtual void EndZoom()
    {
        isZoomed = false;
        smooth = 3;
    }
}
