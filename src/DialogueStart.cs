using UnityEngine;

public class DialogueStart : MonoBehaviour
{

    public DialogueTrigger trigger;
    
    // Start is called before the first frame update
    void Start()
    {
        // Make dialog visible
        DialogueVisibility.enable();
        // Runs the linked dialogue once when the scene starts.
        trigger.TriggerDialogue();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
