/*
 * Scene exit trigger. When the player enters, it saves GameData, picks where the player will
 * appear and loads the target scene. Leaving PartyScene returns to the scene and position GameData
 * recorded last. Any other scene uses the Inspector's sceneToLoad and playerStartPosition.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class newSceneLoading : MonoBehaviour
{
    public string sceneToLoad;
    public GameObject gameDataObject;
    public GameData gameData;
    public Vector3 playerStartPosition;
    // Start is called before the first frame update
    void Start()
    {
        if (sceneToLoad == null)
        {
            Debug.Log("You assigned a scene loading without a scene name");
        }

        gameDataObject = GameObject.FindGameObjectWithTag("GameData");
        if (gameDataObject == null)
        {
            Debug.Log("There seem to be missing the gameData");
            return;
        }
        gameData = gameDataObject.GetComponent<GameData>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Without GameData nothing is saved and no position is set, but the scene still loads.
            if (gameData == null)
            {
                Debug.Log("There seem to be missing the gameData");
            }
            else
            {
                gameData.saveCurrentGameData();
                //bestimme position wohin gesprungen wird. falls in Party, muss currentPosition und currentScene genommen werden
                if (SceneManager.GetActiveScene().name.Equals("PartyScene"))
                {
                    // Returning from PartyScene overrides sceneToLoad, so the Inspector value is
                    // not used there.
                    gameData.positionOfPlayerInNewScene = gameData.lastScenePosition;
                    sceneToLoad = gameData.lastSceneName;
                }
                else
                {
                    gameData.positionOfPlayerInNewScene = playerStartPosition;
                }
            }
            SceneManager.LoadScene(sceneToLoad);
        }
    }
}
