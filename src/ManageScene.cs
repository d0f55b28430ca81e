/*
 * On scene start, moves the Player to the position stored in GameData when loadGameDataLocation is
 * set; without GameData it leaves the Player where the scene placed it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManageScene : MonoBehaviour
{
    public bool loadGameDataLocation = true;
    public GameObject curPlayer;
    public GameObject gameDataObject;
    public GameData gameData;
    // Start is called before the first frame update
    void Start()
    {
        curPlayer = GameObject.FindGameObjectWithTag("Player");
        gameDataObject = GameObject.FindGameObjectWithTag("GameData");
        
        if (gameDataObject != null) {
            if (loadGameDataLocation) { // Load player position from gameData
                gameData = gameDataObject.GetComponent<GameData>();
                curPlayer.transform.position = gameData.positionOfPlayerInNewScene;
            }
        }
    }
}
