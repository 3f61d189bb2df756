/*
 * A falling meteor that damages each car body it touches at most once per fall. StartFall sets the
 * damage and clears the list of cars hit. Five seconds after it is active, Update hides it and
 * puts it back in the controller's pool for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

public class Meteorite : MonoBehaviour
{
    public int damage;
    public List<GameObject> Cars;

	Rigidbody selfRB;
    public MeteoriteController meteoriteController;

    float timer;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "CarBody")
            if (!Cars.Contains(other.gameObject))
            {
                other.GetComponent<CarHP>().TakeDamage(damage, DitalsHolder.Storona.Rear);
            Cars.Add(other.gameObject);
            }
    }

    public void StartFall(int damage)
    {
        this.damage = damage;
        Cars.Clear();
    }

    public void Update()
    {
        timer += Time.deltaTime;
        // The timer runs only while the object is active, so it starts counting from when the
        // meteor is launched.
        if (timer > 5)
        {
            timer = 0;
            gameObject.SetActive(false);
            meteoriteController.meteorsList.Add(gameObject);
        }
    }

}
