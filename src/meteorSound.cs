/*
 * Plays the meteor sound when a collider tagged Meteor enters this object's trigger.
 */
using UnityEngine;

public class meteorSound : MonoBehaviour
{
    public AudioSource meteorDown;
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Meteor")
        {
            meteorDown.Play();
        }
    }
}
