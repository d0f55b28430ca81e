using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// A pickup item. While the player is inside the trigger, E hides this object and hands it to the
/// player as currentObject. PlayerControler puts it back down when E is pressed again.
/// </summary>
public class InteractObject : MonoBehaviour
{
    public bool playerNearby;
    public PlayerControler curPlayer;

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        if(playerNearby && Input.GetKeyDown(KeyCode.E)){
            StartCoroutine("moveObjectToPlayer");
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("You can interact with me");
            playerNearby = true;
            curPlayer = other.gameObject.GetComponent<PlayerControler>();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerNearby = false;
            Debug.Log("Player left");
            curPlayer = null;
        }
    }

    private IEnumerator moveObjectToPlayer(){
        // The 0.1 s delay means the same E press is no longer a key-down when PlayerControler sees
        // currentObject set, so the item is not dropped at once. The player who pressed E gets it,
        // even if they leave the trigger meanwhile.
        PlayerControler player = curPlayer;
        yield return new WaitForSeconds(0.1f);
        this.gameObject.SetActive(false);
        player.currentObject = this;
        playerNearby = false;
    }
}
