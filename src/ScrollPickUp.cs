/*
 * When the player touches the scroll, it adds value to GameData.scrollAmount and shows one of two
 * dialogues for totals of 1 or 2. It then removes the scroll and spawns the pickup effect in its
 * place.
 */
using UnityEngine;

public class ScrollPickUp : MonoBehaviour
{
    public int value;
    public GameObject pickupEffect;
    public Dialogue dialogue;
    public Dialogue dialogue2;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {

            GameObject gameDataObject = GameObject.FindGameObjectWithTag("GameData");
            if (gameDataObject != null)
            {
                gameDataObject.GetComponent<GameData>().scrollAmount += value;
                int amount = gameDataObject.GetComponent<GameData>().scrollAmount;


                // Only totals of exactly 1 and 2 start a dialogue; with value 1 the first scroll
                // shows dialogue, the second dialogue2, and later ones none.
                if (amount == 1)
                {
                    DialogueVisibility.enable();
                    FindObjectOfType<DialogueManager>().StartDialogue(dialogue);
                }
                if (amount == 2)
                {
                    DialogueVisibility.enable();
                    FindObjectOfType<DialogueManager>().StartDialogue(dialogue2);
                }

            }

            Destroy(gameObject);
            Instantiate(pickupEffect, transform.position, transform.rotation);
        }
    }
}
