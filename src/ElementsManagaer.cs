/*
 * Pools debris pieces that burst out of crashes. CreateElement takes the first inactive piece,
 * places it near the hit point and pushes it up. When all pieces are already in use, it reuses a
 * random one, which is moved and pushed but not reactivated. elementsRB must be parallel to
 * elementMass, since the same index reaches both.
 */
using UnityEngine;

public class ElementsManagaer : MonoBehaviour {

    public GameObject[] elementMass;
    public Rigidbody[] elementsRB;
    public float speed;

    /// <summary>
    /// Only one piece is used per call: the flag stops the loop from taking further inactive pieces
    /// once one is placed. Example: if pieces 0 and 1 are active and 2 is not, piece 2 is moved to
    /// the hit point plus up to 1 unit of random offset plus 1 unit up, then shown and pushed.
    /// </summary>
    public void CreateElement(Vector3 positionCollision)
    {
        bool isSpavnCurrect = false;
        for (int i = 0; i < elementMass.Length; i++)
        {
            if (!isSpavnCurrect)
                if (!elementMass[i].activeInHierarchy)
                {
                    isSpavnCurrect = true;
                    
                    elementMass[i].transform.position = positionCollision + Random.insideUnitSphere * 1 + Vector3.up;
                    elementMass[i].SetActive(true);
                    elementsRB[i].AddForce(Vector3.up * speed + Random.insideUnitSphere * 200);
                }

        }
        // Reached only when every pooled piece is active. The reused piece keeps its current
        // velocity and gets the extra push on top.
        if (!isSpavnCurrect)
        {
            // The upper bound is exclusive, so Length lets any piece be picked.
            int i = Random.Range(0, elementMass.Length);
            elementMass[i].transform.position = positionCollision;
            elementsRB[i].AddForce(Vector3.up * speed + Random.insideUnitSphere * 200);
        }
    }

}
