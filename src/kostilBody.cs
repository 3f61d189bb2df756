/*
 * Damps sudden velocity jumps on a rigidbody. After each physics step, a coroutine started in
 * OnEnable measures how far the velocity moved since the previous step. Above RangeLimitChange it
 * replaces the velocity with the previous one scaled by downChange, or by downChange squared when
 * the jump is at least twice the limit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class kostilBody : MonoBehaviour
{
    public Rigidbody SelfRigidbody;
    public Vector3 curentVelosVector3;
    public Vector3 oldVelosVector3;

    public float RangeLimitChange = 0.5f;
    public float downChange = 0.9f;
    private void OnEnable()
    {
        StartCoroutine(updte());
    }
    /// <summary>
    /// After each physics step, compares velocity to the velocity stored after the step before.
    /// </summary>
    IEnumerator updte()
    {
        while (true)
        {
            yield return new WaitForFixedUpdate();
            curentVelosVector3 = SelfRigidbody.velocity;
            float distansDelta = Vector3.Distance(oldVelosVector3, curentVelosVector3);

            if (distansDelta>RangeLimitChange)
            {
                if(distansDelta<RangeLimitChange*2)
                {
                    // With the defaults, a change of 0.7 (between 0.5 and 1.0) gives the old
                    // velocity times 0.9, while a change of 1.2 falls to the next branch and gives
                    // times 0.81.
                    SelfRigidbody.velocity = new Vector3((oldVelosVector3.x * downChange), (oldVelosVector3.y * downChange), (oldVelosVector3.z * downChange));
                }
                else
                {
                    SelfRigidbody.velocity = new Vector3((oldVelosVector3.x * downChange)* downChange, (oldVelosVector3.y * downChange) * downChange, (oldVelosVector3.z * downChange) * downChange);
                }
            }

            // Stored after any correction, so the next step compares against the damped velocity.
            oldVelosVector3 = SelfRigidbody.velocity;
        }
    }
}
