/*
 * Shows and hides the dialogue panel through static methods that share the panel object stored in
 * Start, and mirrors the panel's visibility into GameData's disableInput so player input is
 * blocked while it is shown.
 */
using UnityEngine;

public class DialogueVisibility : MonoBehaviour
{

    private static GameObject dialogue;
    private static bool active;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("Start");
        // enable and disable rely on this static reference, so they work only after this Start has
        // run.
        dialogue = this.gameObject;
        // Make dialog not visible
        DialogueVisibility.disable();
    }

    public static void enable(){
        active = true;
        dialogue.SetActive(true);
        disableInput(true);
    }

    public static void disable(){
        active = false;
        dialogue.SetActive(false);
        disableInput(false);
    }

    public static bool isActive() {
        return active;
    }

    public static void disableInput(bool disable){
        GameObject gameDataObject = GameObject.FindGameObjectWithTag("GameData");
        GameData gameData = gameDataObject.GetComponent<GameData>();
        gameData.disableInput = disable;
    }
}
