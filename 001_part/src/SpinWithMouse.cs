/*
 * Turns the target, or this object when no target is set, around its parent's Y axis while NGUI
 * reports a drag over it.
 */
using UnityEngine;

/// <summary>
/// Add this script to a camera and you'll be able to freely rotate it with the mouse.
/// </summary>

[AddComponentMenu("NGUI/Examples/Spin With Mouse")]
public class SpinWithMouse : MonoBehaviour
{
	public Transform target;

	Transform mTrans;
	public float speed = 1f;

	void Start ()
	{
		mTrans = transform;
	}

	void OnDrag (Vector2 delta)
	{
		// Clearing the notification keeps the drag's release from also counting as a click.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;

		if (target != null)
		{
			// Half a degree per unit of horizontal drag: with delta.x 10 and speed 1, the object
			// turns by -5 degrees.
			target.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * target.localRotation;
		}
		else
		{
			mTrans.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * mTrans.localRotation;
		}
	}
}
