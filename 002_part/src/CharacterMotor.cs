/*
 * Moves the object's CharacterController along inputMoveDirection at a walking speed under
 * gravity, and jumps when inputJump is set while on the ground.
 */
using System;
using UnityEngine;
[Serializable]
[RequireComponent(typeof(CharacterController))]
public class CharacterMotor : MonoBehaviour
{
    public Vector3 inputMoveDirection = Vector3.zero;
    public bool inputJump;
    private float walkSpeed = 6f;
    private float gravity = 20f;
    private float jumpSpeed = 6f;
    private float verticalSpeed;
    private bool grounded;

    public virtual void Update()
    {
        if (grounded)
            verticalSpeed = inputJump ? jumpSpeed : 0f;
        verticalSpeed -= gravity * Time.deltaTime;
        Vector3 velocity = inputMoveDirection * walkSpeed + new Vector3(0f, verticalSpeed, 0f);
        CollisionFlags flags = ((CharacterController)GetComponent(typeof(CharacterController))).Move(velocity * Time.deltaTime);
        grounded = (flags & CollisionFlags.CollidedBelow) != 0;
    }
}
