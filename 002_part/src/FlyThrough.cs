/*
 * A free-fly camera that builds yaw and pitch from mouse movement. It then moves along its own
 * forward and right axes from the movement axes.
 */
using System;
using UnityEngine;
[Serializable]
public class FlyThrough : MonoBehaviour
{
    public float lookSpeed;
    public float moveSpeed;
    public float rotationX;
    public float rotationY;
    public FlyThrough()
    {
        lookSpeed = 15f;
        moveSpeed = 15f;
    }

    public virtual void Update()
    {
        rotationX += Input.GetAxis("Mouse X") * lookSpeed;
        rotationY += Input.GetAxis("Mouse Y") * lookSpeed;
        // Pitch is clamped to ±90 degrees so the view cannot flip over the top.
        rotationY = Mathf.Clamp(rotationY, -90f, 90f);
        transform.localRotation = Quaternion.AngleAxis(rotationX, Vector3.up);
        // Yaw is applied first, then pitch around the left axis, which keeps the horizon level.
        transform.localRotation = transform.localRotation * Quaternion.AngleAxis(rotationY, Vector3.left);
        // Movement is not scaled by frame time, so a full axis moves moveSpeed units every frame.
        transform.position = transform.position + (transform.forward * moveSpeed * Input.GetAxis("Vertical"));
        transform.position = transform.position + (transform.right * moveSpeed * Input.GetAxis("Horizontal"));
    }
}
