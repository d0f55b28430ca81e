/*
 * When the Player enters the trigger, shows the dialogue panel, starts this dialogue and sets the
 * animator's hasMaster flag.
 */
using UnityEngine;

public class LastDialog : MonoBehaviour
{
    public Dialogue dialog;
    public Animator anim;

    private void OnTriggerEnter(Collider other){
        Debug.Log(other.tag);
        if (other.CompareTag("Player"))
        {
           // Make dialog visible
            DialogueVisibility.enable();
            FindObjectOfType<DialogueManager>().StartDialogue(dialog);
            anim.SetBool("hasMaster", true);
        }
    }
}
