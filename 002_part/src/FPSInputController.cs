/*
 * Reads the movement axes and the jump button each frame. It writes them to the CharacterMotor
 * fetched in Awake, which must run first. Movement is turned from local to world space.
 */
using System;
using UnityEngine;
[Serializable]
[RequireComponent(typeof(CharacterMotor))]
[AddComponentMenu("Character/FPS Input Controller")]
public class FPSInputController : MonoBehaviour
{
    private CharacterMotor motor;
    public FPSInputController() {}
    public virtual void Awake()
    {
        motor = (CharacterMotor)GetComponent(typeof(CharacterMotor));
    }

    public virtual void Update()
    {
        Vector3 directionVector = new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
        // The zero check avoids dividing by a zero length.
        if (directionVector != Vector3.zero)
        {
            float directionLength = directionVector.magnitude;
            // The direction is normalized, and its length is capped at 1 and squared. For example,
            // an input of 0.5 gives a speed of 0.25, while a diagonal of length 1.41 stays at 1.
            directionVector /= directionLength;
            directionLength = Mathf.Min(1f, directionLength);
            directionLength *= directionLength;
            directionVector *= directionLength;
        }

        // Rotating by the object's rotation makes forward follow the way it faces.
        motor.inputMoveDirection = transform.rotation * directionVector;
        motor.inputJump = Input.GetButton("Jump");
    }
}
