/*
 * Plays a dialogue one sentence at a time: StartDialogue loads the sentences into a queue and
 * shows the first, each DisplayNextSentence call dequeues the next one and types it out over
 * several frames, and an empty queue ends the dialogue and hides the panel. A static flag, read
 * through isDialogueActive, tells other scripts that a conversation is under way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
    public Text nameText;
    public Text dialogueText;

    public Queue<string> sentences = new Queue<string>();

    private bool isTypingSentence;

    private static bool dialogueActive;

    void Start()
    {
        Debug.Log("Start DialogueManager");
    }

    public void StartDialogue(Dialogue dialogue)
    {
        dialogueActive = true;
        Debug.Log(nameText);
        nameText.text = dialogue.name;
        sentences = new Queue<string>();
        sentences.Clear();
        foreach (string sentence in dialogue.sentences)
        {
            Debug.Log("count: " + sentence);
            sentences.Enqueue(sentence);
        }
        Debug.Log("count: " + sentences.Count);
        DisplayNextSentence();
    }

    public void DisplayNextSentence()
    {
        // Calls made while a sentence is still being typed are ignored rather than skipping ahead.
        if (!isTypingSentence) {
            Debug.Log("Display next sentence: " + sentences.Count);
            Debug.Log("sentences: " + sentences);
            if (sentences.Count == 0)
            {
                Debug.Log("count == 0");
                EndDialogue();
                return;
            }

            string sentence = sentences.Dequeue();
            Debug.Log("sentence: " + sentence);
            Debug.Log("After deque sentences.Count: " + sentences.Count);
            StartCoroutine(TypeSentence(sentence));
        }
        
    }

    IEnumerator TypeSentence(string sentence)
    {
        int count = 0;
        isTypingSentence = true;
        dialogueText.text = "";
        foreach (char letter in sentence.ToCharArray())
        {
            dialogueText.text += letter;
            // Yields at counts 0, 3, 6 and so on, so the first letter appears alone and then three
            // letters per frame; a 7-letter sentence yields three times.
            if (count % 3 == 0) {
                yield return null;
            }
            count = count + 1;
        }

        isTypingSentence = false;
    }

    public void EndDialogue()
    {
        DialogueVisibility.disable();
        dialogueActive = false;
    }


    public static bool isDialogueActive() {
        return dialogueActive;
    }
    
}
