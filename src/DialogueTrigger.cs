/*
 * Starts this object's dialogue, showing the panel first, when the Player enters its trigger and
 * no dialogue is already running.
 */
using UnityEngine;

public class DialogueTrigger : MonoBehaviour
{
    public Dialogue dialogue;

    public void TriggerDialogue()
    {   
        Debug.Log("TriggerDialogue");
        FindObjectOfType<DialogueManager>().StartDialogue(dialogue);
    }

    private void OnTriggerEnter(Collider other){
        if (other.CompareTag("Player") && !DialogueManager.isDialogueActive()) {
            // Make dialog visible
            DialogueVisibility.enable();
            TriggerDialogue();
        }
    }

}
