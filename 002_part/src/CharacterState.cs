/*
 * Lists the behaviour states an animal's AI and animation switch between.
 */
using UnityEngine;

[System.Serializable]
public enum CharacterState
{
	Idle = 0,
	Walking = 1,
	Trotting = 2,
	Running = 3,
	Jumping = 4,
	Guarding =5,      //担任警戒
	Death =6,
	Attack = 7,
	Eating =8,	
	howl =9
}
