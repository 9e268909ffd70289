/*
 * Orbits the camera around a target at a clamped distance, optionally turning horizontally on its
 * own. Position eases toward the orbit point while rotation is set directly. Other objects steer
 * it with the SetDistance, SetPosition, SetRotate and SetTarget messages.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
	
	public Transform target;
	public int cameraSpeed=5;
	public float distance = 10.0f;
	public float xSpeed = 175.0f;
	public float ySpeed = 75.0f;
	
	public int yMinLimit=10;
	public int yMaxLimit=80;
	
	public float minDistance=0.5f;
	public float maxDistance=10f;
	public float pinchSpeed;
	
	private float lastDist;
	private float curDist;
	private float x;
	private float y;
	
	private Touch touch;
	
	public bool auto_rotate;
	public float auto_rotate_value=1f;
	
	void Start () 
	{
		// The orbit angles start from the current orientation, so the first frame doesn't jump.
		x = transform.eulerAngles.y;
		y = transform.eulerAngles.x;
		
		if (rigidbody)
		{
			rigidbody.freezeRotation = true;
		}
	}
	
	void Update()
	{
		if(target && camera)
		{
			distance = Mathf.Clamp(distance, minDistance, maxDistance);

			if(auto_rotate)
			{
				// With xSpeed 175 and auto_rotate_value 1, yaw advances 175 degrees per second.
				x += xSpeed*Time.deltaTime*auto_rotate_value;
			}
			
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			
			var rotation2 = Quaternion.Euler(y, x, 0);
			var position = new Vector3(0, 0, -distance);
			// The orbit point lies distance units behind the target along the view direction.
			var pos2 = rotation2 * position + target.position;
			
			// A factor of 5 × deltaTime closes about 8% of the gap per frame at 60 fps, so the
			// camera trails the target.
			transform.position = Vector3.Lerp(transform.position,pos2, cameraSpeed*Time.deltaTime);
			transform.rotation = rotation2;
		}
	}
	
	static float ClampAngle (float angle, float min, float max)
	{
		// Wraps by 360 only once and only beyond ±360, then clamps to the pitch limits.
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
	
	void SetDistance(float _distance)
	{
		distance = _distance;
	}
	
	void SetPosition(Vector3 position)
	{
		transform.position = position;
	}
	
	void SetRotate(bool flag)
	{
		auto_rotate = flag;
	}
	
	void SetTarget(Transform _trans)
	{
		target = _trans;
	}
}
