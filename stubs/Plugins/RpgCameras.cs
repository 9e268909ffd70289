// Stand-ins for the two RPG camera controller plug-ins (desktop and mobile): the distance range
// the scripts set.
using UnityEngine;

public class SimpleRpgCamera : MonoBehaviour
{
	public float minDistance, maxDistance;
}

public class MobileSimpleRpgCamera : MonoBehaviour
{
	public float minDistance, maxDistance;
}
