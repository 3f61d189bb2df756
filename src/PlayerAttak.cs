/*
 * Turns a car's trigger hits on other car bodies into damage. On contact it works out which side
 * of the target was struck from the two cars' facings. If the relative speed and the attacker's
 * own speed are both above 5, it spawns three debris pieces, damages the target by the attacker's
 * speed, and raises the attacker's aggro. Initialize must give maxDamage before hits count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAttak : MonoBehaviour {
    public GameObject selfGO;
    Rigidbody selfRB;
    int maxDamage;
    public CarInList carSelfinList;

    /// <summary>
    /// The last car struck, cleared one second after the hit, so one crash counts once rather than
    /// on each trigger entry.
    /// </summary>
    GameObject previousTarget;
    /// <summary>
    /// GameManager.instance may not be set when the field initializer runs, so Start reads it
    /// again.
    /// </summary>
    GameManager gameManagerSkript = GameManager.instance;

    void Start()
    {
        selfRB = selfGO.GetComponent<Rigidbody>();
        gameManagerSkript = GameManager.instance;
    }

    public void Initialize(int maxDamage)
    {
        this.maxDamage = maxDamage;
    }

    private void Update()
    {
       
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "CarBody")
            if (other.gameObject != selfGO)
                if (other.gameObject != previousTarget)
                {
                    previousTarget = other.gameObject;
                    StartCoroutine(CoolDown());
                    Rigidbody otherRB = other.GetComponent<Rigidbody>();

                    // Difference of the two velocities, so a head-on crash between two moving cars
                    // counts both speeds.
                    float velosity = Mathf.Abs(Vector3.Distance(selfRB.velocity, otherRB.velocity));

                
                    // Unit vectors sum to a length of 2cos(θ/2). Below 1, the two cars face more
                    // than 120° apart, and the side is Front unless the side test below picks L or
                    // R.
                    float zAxisForvard = (transform.forward + other.transform.forward).magnitude;
                    // Above 1.7, the attacker's forward lies within about 64° of the target's
                    // right, giving L. Below 0.3, it points almost opposite, giving R. Otherwise
                    // it is the Front or Rear result.
                    float xAxisIsometrick = (transform.forward + other.transform.right).magnitude;

                    DitalsHolder.Storona storona;
                    if (zAxisForvard < 1)
                    {
                        if ((xAxisIsometrick > 1.7f)|| (xAxisIsometrick < 0.3f))
                        {

                        if ((xAxisIsometrick) > 1.7f) storona = DitalsHolder.Storona.L;
                        else storona = DitalsHolder.Storona.R;
                    }
                    else storona = DitalsHolder.Storona.Front;
                    }
                    else
                    {
                        if ((xAxisIsometrick > 1.7f) || (xAxisIsometrick < 0.3f))
                        {
                            if ((xAxisIsometrick) > 1.7f) storona = DitalsHolder.Storona.L;
                            else storona = DitalsHolder.Storona.R;
                        }
                        else storona = DitalsHolder.Storona.Rear;

                    }

                    // Both tests are needed: a fast target struck by a slow car makes no damage,
                    // since the second test checks only the attacker's own speed.
                    if (velosity > 5)
                    {
                        {
                            if (System.Math.Abs(selfRB.velocity.magnitude) > 5)
                            {
                                CreateElements();
                                CreateElements();
                                CreateElements();

                                // Example: maxDamage 30, speed 10 and a multiplier of 0.05 give
                                // 15, which the cap lowers to 10. The cap is maxDamage/3, so one
                                // hit never deals more than a third of that value.
                                float damage = System.Math.Abs(selfRB.velocity.magnitude) * maxDamage * gameManagerSkript.damageMulnipl;
                                damage = Mathf.Clamp( damage, 0, (maxDamage/3f));
                                other.GetComponent<CarHP>().TakeDamage((int)damage, storona);

                                gameManagerSkript.UpAggro(carSelfinList);
                            }
                        }
                    }
                }
    }
    IEnumerator CoolDown()
    {
        yield return new WaitForSeconds(1);
        previousTarget = null; 
    }

    void CreateElements()
    {
        // Debris appears 2 units along world forward from this trigger, not along the car's own
        // facing.
        gameManagerSkript.elementManagerScript.CreateElement(transform.position + Vector3.forward*2);
    }

}
