/*
 * Drives a fired arrow: Awake caches the Rigidbody, Fire applies a single impulse, and a collision
 * schedules destruction, soon for an object named Enemy and after freezing the arrow in place for
 * anything else except the Player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArrowProjectile : MonoBehaviour
{

    public float force;
    public Rigidbody body;

    void Awake() {
        body = this.GetComponent<Rigidbody>();
        body.centerOfMass = Vector3.zero;
    }

    public void Fire() {
        // An impulse of force is applied once along the arrow's forward axis.
        body.AddForce(this.transform.forward * force, ForceMode.Impulse);
    }

    public void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.name == "Enemy") {
            StartCoroutine(Countdown(0.1f));
        }
        else if (collision.gameObject.name != "Player") {
            body.isKinematic = true;
            StartCoroutine(Countdown(1.5f));
        }
    }

    IEnumerator Countdown (float time) {
     yield return new WaitForSeconds(time);
     Destroy(this.gameObject);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
