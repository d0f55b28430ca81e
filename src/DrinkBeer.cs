/*
 * Lets the Player restore energy by pressing B while inside this object's trigger; entering and
 * leaving the trigger set and clear the nearby flag and the player reference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DrinkBeer : MonoBehaviour
{
    public bool playerNearby = false;
    public PlayerControler curPlayer;
    // Start is called before the first frame update
    void Start()
    {
    }

    void Update()
    {
        // Each key press starts a coroutine adding 15 energy, with no limit on repeats.
        if (playerNearby && Input.GetKeyDown(KeyCode.B)) { StartCoroutine("drinkBeer"); }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            this.playerNearby = true;
            this.curPlayer = other.gameObject.GetComponent<PlayerControler>();
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.CompareTag("Player"))
        {
            this.playerNearby = false;
            this.curPlayer = null;
        }
    }

    IEnumerator drinkBeer() {
        HealthManager health = FindObjectOfType<HealthManager>();
        health.IncreaseEnergy(15);
        yield return new WaitForSeconds(0.1f);
    }
}
