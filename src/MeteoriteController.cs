/*
 * Drops pooled meteors on the arena at a fixed interval. GameManager calls SetUpMeteors with the
 * damage and cooldown for the mission. Each time the timer passes the cooldown, the first pooled
 * meteor is removed from the list and launched; Meteorite puts it back when it expires.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeteoriteController : MonoBehaviour {

    public List<GameObject> meteorsList;
    public Transform spavnPoint;
    public Transform location;
    /// <summary>
    /// The huge default keeps meteors from falling until SetUpMeteors gives a real cooldown.
    /// </summary>
    public float cdTime = 1e+10f;
    public AudioSource meteorFly;
    int damage;
    float timer = 0;

    public void SetUpMeteors(int damage, float cdTime)
    {
        this.damage = damage;
        this.cdTime = cdTime;
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;
        // The timer resets even when the pool is empty, so the next try comes a full cooldown
        // later.
        if (timer>cdTime)
        {
            timer = 0;
            SpavnMeteor();
        }
	}

    void SpavnMeteor()
    {
        if(meteorsList.Count <1)
        {
            return;
        }

        // Taking the meteor out of the list stops it being launched twice while it is still
        // falling.
        GameObject meteor = meteorsList[0];
        meteorsList.Remove(meteor);
        meteorFly.Play();
        meteor.transform.position = spavnPoint.transform.position;

        // It is aimed at the target point before activation, so the force below uses the new
        // facing.
        meteor.transform.LookAt(location);
        meteor.SetActive(true);
        // Velocity left over from the last fall is cleared before the new push.
        meteor.GetComponent<Rigidbody>().velocity = Vector3.zero;
        // Up to 3 units of random sideways and vertical spread is added to the forward direction,
        // then scaled by 50, so meteors land around the target rather than on it.
        meteor.GetComponent<Rigidbody>().AddForce((meteor.transform.forward + (meteor.transform.right * Random.Range(-3f,3f)) + (meteor.transform.up * Random.Range(-3f,3f)))*50);
        meteor.GetComponent<Meteorite>().StartFall(damage);
    }
}
