/*
 * After one second, asks every AiBehaviorsCheckForPlayers object to re-run CheckForPlayers by
 * message, then destroys this ragdoll ten seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Wolf_Ragdoll : MonoBehaviour
{

	public virtual IEnumerator Start () {	
		yield return new WaitForSeconds(1f);
		AiBehaviorsCheckForPlayers[] animals_AI = FindObjectsOfType(typeof(AiBehaviorsCheckForPlayers)) as AiBehaviorsCheckForPlayers[];
		foreach(AiBehaviorsCheckForPlayers a in animals_AI)
		{
		a.gameObject.SendMessage("CheckForPlayers",SendMessageOptions.DontRequireReceiver);
		}
		
		yield return new WaitForSeconds(10f);
		Destroy(gameObject);
	}

}
