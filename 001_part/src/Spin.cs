/*
 * Rotates the object at a fixed rate around each axis. If it has a rigidbody, the rotation goes
 * through the rigidbody in the physics step; if not, the transform is set each frame.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to an object will make it spin.
/// Please note that adding a rigidbody to the game object is of great help here. Try the test and see.
/// </summary>

[AddComponentMenu("NGUI/Examples/Spin")]
public class Spin : MonoBehaviour
{
	private Rigidbody mRb;
	private Transform mTrans;

	/// <summary>
	/// Rotations per second around each axis.
	/// </summary>

	public Vector3 rotationsPerSecond = new Vector3(0f, 0.1f, 0f);

	void Start ()
	{
		mTrans = transform;
		mRb = rigidbody;
	}

	void Update ()
	{
		// The rigidbody check here and in FixedUpdate are opposites, so each frame applies
		// rotation from only one of the two.
		if (mRb == null) ApplyDelta(Time.deltaTime);
	}

	void FixedUpdate ()
	{
		if (mRb != null) ApplyDelta(Time.deltaTime);
	}

	public void ApplyDelta (float delta)
	{
		// Turns rotations into degrees: 0.1 rotations per second over a 0.02 second step gives 0.1
		// × 0.02 × 360 = 0.72 degrees.
		delta *= 360f;
		Quaternion offset = Quaternion.Euler(rotationsPerSecond * delta);

		if (mRb == null)
		{
			mTrans.rotation = mTrans.rotation * offset;
		}
		else
		{
			mRb.MoveRotation(mRb.rotation * offset);
		}
	}
}
