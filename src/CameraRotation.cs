/*
 * Rotates the object about its vertical axis. Outside the garage it spins continuously at speed
 * degrees per second; in the garage it eases toward a fixed yaw of -75 degrees.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{
    public float speed;
    Quaternion rightTurn;
    public bool inGarage;
    /// <summary>
    /// True sets speed to 70 and false sets it to 30, although the garage branch of Update never
    /// reads speed.
    /// </summary>
    public void InGarage(bool inGarage)
    {
        this.inGarage = inGarage;
        if(inGarage)
        {
            speed = 70f;
        }
        else
        {
            speed = 30f;
        }
    }
    private void Update()
    {
        if(!inGarage)
        { 
        rightTurn = Quaternion.Euler(0, Time.deltaTime * speed, 0);
        transform.rotation = transform.rotation * rightTurn;
        }
        else
        {
            Quaternion rightTurn = Quaternion.Euler(0, -75, 0);
            // Slerp with factor deltaTime*5 covers part of the remaining angle each frame, so the
            // turn slows as it nears -75.
            transform.rotation = Quaternion.Slerp(transform.rotation, rightTurn, Time.deltaTime * 5);
        }
    }
}
