/*
 * Gates a door on collected scrolls: when the Player enters the trigger it reads GameData's scroll
 * count, and at exactly 2 it shows the success dialogue, disables both blocking colliders and
 * plays the opening animation; otherwise it shows the missing-scrolls dialogue.
 */
using UnityEngine;

public class LastDoorScript : MonoBehaviour
{
    public GameData gameData;
    public Dialogue enoughScrolls;
    public Dialogue missingScrolls;
    public bool showDialog = true;
    public Animator anim;
    public BoxCollider colliderToDisable;
    public BoxCollider colliderToDisable2;
    // Start is called before the first frame update
    void Start()
    {
        // Get GameData
        GameObject gameDataObject = GameObject.FindGameObjectWithTag("GameData");
        if (gameDataObject != null)
        {
            gameData = gameDataObject.GetComponent<GameData>();
        }
    }
    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            ShowDialogBasedOnScrolls();
        }
    }

    public void ShowDialogBasedOnScrolls(){
        // Requires GameData to have been found in Start; since the test is for equality, a count
        // of 3 or more also takes the missing branch.
        if (gameData.scrollAmount == 2)
        {
            DialogueVisibility.enable();
            FindObjectOfType<DialogueManager>().StartDialogue(enoughScrolls);
            colliderToDisable.enabled = false;
            colliderToDisable2.enabled = false;
            showDialog = false;
            anim.SetBool("isOpen", true);
        }
        else
        {
            DialogueVisibility.enable();
            FindObjectOfType<DialogueManager>().StartDialogue(missingScrolls);
        }
    }
}
