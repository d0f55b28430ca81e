/*
 * When the Player steps on the mat, records the current scene name and this mat's position in
 * GameData; without a GameData object it only logs.
 */
using UnityEngine;

public class DoorMat : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GameObject gameDataObject = GameObject.FindGameObjectWithTag("GameData");
            if (gameDataObject == null) {
                Debug.Log("There seem to be missing the gameData");
                return;
            }
            GameData gameData = gameDataObject.GetComponent<GameData>();
            gameData.saveLastScene(this.transform.position);
        }
    }
}
