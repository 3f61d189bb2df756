/*
 * Tracks which bought body pieces a car shows and breaks them off when that side is hit.
 * SetUPElements turns on one variant per slot according to the upgrade levels it is given.
 * DesroySameElement later uses the same level array to pick the active piece for a side. It moves
 * that piece under the shared loose-parts holder, makes it a physical body, flings it, and sets
 * the slot to 0. Slots 0 to 3 are Front, L, R and Rear in that method, while slot 4 (upArmor) is
 * shown but never knocked off.
 */
using UnityEngine;

public class DitalsHolder : MonoBehaviour
{
    /// <summary>
    /// Each piece array is indexed by level minus one and runs parallel to its collider array, so
    /// entry n of frontBumperColl belongs to entry n of frontBumper.
    /// </summary>
    public GameObject[] frontBumper;
    public Collider[] frontBumperColl;

    public GameObject[]  rearBumper;
    public Collider[] rearBumperColl;

    public GameObject[]  RBumper;
    public Collider[] RBumperColl;

    public GameObject[] LBumper;
    public Collider[] LBumperColl;

    public GameObject[] upArmor;

    /// <summary>
    /// Parent for detached pieces, so they stop following the car's transform once knocked off.
    /// </summary>
    public GameObject CarElementsHolder;

    /// <summary>
    /// Per-slot upgrade levels as passed to SetUPElements; 0 means no piece, level n shows array
    /// entry n-1. The array is kept by reference, so clearing a slot here also changes the caller's
    /// array; the player's saved levels are handed in as a copy, so a piece knocked off stays bought.
    /// </summary>
    int[] elements;

    /// <summary>
    /// Copied from GameManager.instance in Start, so the GameManager must have set its instance
    /// before this runs.
    /// </summary>
    void Start()
    {
        CarElementsHolder = GameManager.instance.CarElementsHolder;
    }

    /// <summary>
    /// Expects at least five entries. A level above a variant array's length would index past the
    /// end, so levels must stay within the arrays filled in the Inspector.
    /// </summary>
    public void SetUPElements(int[] elements)
    {
        this.elements = elements;

        if (elements[0] > 0)
        {
            frontBumper[elements[0] - 1].SetActive(true);
        }
        if (elements[3] > 0)
            rearBumper[elements[3] - 1].SetActive(true);
        // Slot 1 switches on both side pieces together at the same variant.
        if (elements[1] > 0)

        {
            RBumper[elements[1] - 1].SetActive(true);
            LBumper[elements[1] - 1].SetActive(true);
        }

        if (elements[4] > 0)
            upArmor[elements[4] - 1].SetActive(true);

    }

    /// <summary>
    /// A second hit on the same side does nothing once the slot is 0, because every case tests the
    /// slot before acting. Example: with elements[0] = 2, a Front hit detaches frontBumper[1], then
    /// sets elements[0] to 0.
    /// </summary>
    public void DesroySameElement( Storona storona)
    {
        switch (storona)
        {
            case Storona.Front:
                if (elements[0] > 0)
                {
                    // Reparenting first means the new Rigidbody moves the piece on its own instead
                    // of dragging it along with the car.
                    frontBumper[elements[0] - 1].transform.SetParent(CarElementsHolder.transform);
                    // The collider stops being a trigger so the loose piece collides with the
                    // ground and the cars.
                    frontBumperColl[elements[0] - 1].isTrigger = false;
                    Rigidbody elementRB = frontBumper[elements[0] - 1].AddComponent<Rigidbody>();
                    // The push is 150 upward plus a random vector of up to 200 in any direction,
                    // so the scatter differs each time.
                    elementRB.AddForce(Vector3.up * 150 + Random.insideUnitSphere * 200);
                    elements[0] = 0;

                }
                break;
            case Storona.L:
                if (elements[1] > 0)
                {
                    LBumper[elements[1] - 1].transform.SetParent(CarElementsHolder.transform);
                    LBumperColl[elements[1] - 1].isTrigger = false;

                    Rigidbody elementRB = LBumper[elements[1] - 1].AddComponent<Rigidbody>();
                    elementRB.AddForce(Vector3.up * 150 + Random.insideUnitSphere * 200);
                    elements[1] = 0;
                }
                break;
            case Storona.R:
                if (elements[2] > 0)
                {
                    RBumper[elements[2] - 1].transform.SetParent(CarElementsHolder.transform);
                    RBumperColl[elements[2] - 1].isTrigger = false;

                    Rigidbody elementRB = RBumper[elements[2] - 1].AddComponent<Rigidbody>();
                    elementRB.AddForce(Vector3.up * 150 + Random.insideUnitSphere * 200);
                    elements[2] = 0;
                }
                break;
            case Storona.Rear:
                if (elements[3] > 0)
                {
                    rearBumper[elements[3] - 1].transform.SetParent(CarElementsHolder.transform);
                    rearBumperColl[elements[3] - 1].isTrigger = false;

                    Rigidbody elementRB = rearBumper[elements[3] - 1].AddComponent<Rigidbody>();
                    elementRB.AddForce(Vector3.up * 150 + Random.insideUnitSphere * 200);
                    elements[3] = 0;
                }
                break;
        }
    }

    /// <summary>
    /// Side of a car that was hit, passed in by attackers and hazards to choose which piece falls
    /// off.
    /// </summary>
    public enum Storona
    {
        Front,R,L,Rear
    }




}
