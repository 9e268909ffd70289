// Stand-in for the dissolve shader plug-in's script, which the scripts only name as a field type.
using UnityEngine;

public class ExtraShaders_Dissolve : MonoBehaviour { }
