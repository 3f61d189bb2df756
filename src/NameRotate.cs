/*
 * Keeps a name label facing the same way as the game camera. Start takes the camera from
 * GameManager, sets the facing once, and then a coroutine repeats it about twice a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NameRotate : MonoBehaviour {
    public Transform cameraTransform;
    Transform objectTransform;
    /// <summary>
    /// The field initializer runs when the object is created, before GameManager may have set its
    /// instance, so Start reads it again.
    /// </summary>
    public GameManager gameManager = GameManager.instance;
   
    void Start()
    {

        gameManager = GameManager.instance;
        cameraTransform = gameManager.RCCcamGO.transform;
        objectTransform = transform;
       
        StartCoroutine(AlignSprite());
        objectTransform.forward = cameraTransform.forward;
    }

    IEnumerator AlignSprite()
    {
        // The extra random 0 to 0.1 seconds staggers the labels, so they do not all update on the
        // same frame.
        var wfs = new WaitForSeconds(0.5f + Random.Range(0f, 0.1f));

        while (true)
        {
            objectTransform.forward = cameraTransform.forward;
            yield return wfs;
        }
    }


}
