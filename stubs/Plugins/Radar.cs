// Stand-ins for the radar plug-in's components, which the scripts only switch on and off.
using UnityEngine;

public class RadarSystem : MonoBehaviour { }

public class RadarArrows : MonoBehaviour { }
