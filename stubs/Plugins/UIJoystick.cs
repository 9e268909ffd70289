// Stand-in for the on-screen joystick plug-in: position is the stick's offset, -1 to 1 on each
// axis, as the host sets it; ResetJoystick centres it.
using UnityEngine;

public class UIJoystick : MonoBehaviour
{
	public Vector2 position;

	void ResetJoystick()
	{
		position = Vector2.zero;
	}
}
