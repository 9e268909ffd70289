/*
 * Moves the object along a velocity that changes each frame by a constant acceleration. Every
 * frame it pulls the actual position halfway toward the computed point.
 */
using UnityEngine;

public class Floating3D : MonoBehaviour 
{
    public Vector3 PositionMult;
    public Vector3 PositionDirection;
    
    private Vector3 positionTemp;
    
    private FloatingText floatingtext;
    
    void Start () 
    {
        positionTemp = transform.position;
    }
    
    void Update () 
    {
        // PositionDirection is the velocity and PositionMult the acceleration; the computed point
        // adds up both over time.
        positionTemp += PositionDirection * Time.deltaTime;
        PositionDirection += PositionMult * Time.deltaTime;
        
        transform.position = Vector3.Lerp(transform.position, positionTemp, 0.5f);
    }
}
