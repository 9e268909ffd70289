/*
 * A plain serializable holder for four sliding values, with defaults of enabled, speed 15,
 * sideways control 1 and speed control 0.4.
 */
using System;

[Serializable]
public class CharacterMotorSliding
{
    public bool enabled;
    public float slidingSpeed;
    public float sidewaysControl;
    public float speedControl;
    public CharacterMotorSliding()
    {
        enabled = true;
        slidingSpeed = 15;
        sidewaysControl = 1f;
        speedControl = 0.4f;
    }
}
