/*
 * SetTarget keeps the player that sends it; OnPress hands the button's press and release to that
 * player as AttackON and AttackOFF.
 */
using UnityEngine;

public class Button_Attack : MonoBehaviour {
	private GameObject player;
	
	void SetTarget(GameObject _player)
	{
		player = _player;
	}
	
	void OnPress(bool isPressed)
	{
		player.SendMessage(isPressed ? "AttackON" : "AttackOFF", SendMessageOptions.DontRequireReceiver);
	}
}
