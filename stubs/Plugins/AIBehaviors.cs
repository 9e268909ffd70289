// Stand-in for the AI framework's behaviour component: it keeps the named state current and
// whether the AI is switched on.
using UnityEngine;

public class AIBehaviors : MonoBehaviour
{
	public string currentState = "";
	public bool isActive = true;

	public void ChangeActiveStateByName(string stateName)
	{
		currentState = stateName;
	}

	public void SetActive(bool active)
	{
		isActive = active;
	}
}
