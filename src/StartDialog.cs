using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartDialog : MonoBehaviour
{
    public GameData gameData;

    public Dialogue startDialog;
    // Start is called before the first frame update
    void Start()
    {

        GameObject gameDataObject = GameObject.FindGameObjectWithTag("GameData");
        if (gameDataObject != null) { gameData = gameDataObject.GetComponent<GameData>(); }


         StartCoroutine(ExecuteAfterTime(1.5f)); //Delay because the dialogue is not starting otherwisw
    }

    // Update is called once per frame
    void Update()
    {

    }

 void showDialog()
     {
         if (gameData.loadStartDialog)
         {
            DialogueVisibility.enable();
            FindObjectOfType<DialogueManager>().StartDialogue(startDialog);
             gameData.loadStartDialog = false;
         }
     }

 IEnumerator ExecuteAfterTime(float time)
     {
         yield return new WaitForSeconds(time);
         showDialog();
     }

}
