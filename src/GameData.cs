/*
 * Holds state that outlives scene changes: health, energy, the input lock, the scroll count and
 * where the player came from. Awake marks the object persistent and fills health and energy to
 * their maxima; saveCurrentGameData copies the live values from the HealthManager, and
 * saveLastScene records the active scene and a door mat position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameData : MonoBehaviour
{
    public int maxHealth = 100;
    public int currentHealth;

    public int maxEnergy = 100;
    public int currentEnergy;
    
    // Stop Player input
    public bool disableInput = false;
    
    // Load start dialog
    public bool loadStartDialog = true;
    
    // Used if switching from big to small scene
    public Vector3 positionOfPlayerInNewScene;
    public string lastSceneName;
    public Vector3 lastScenePosition;
    
    // today we only have 2
    public int scrollAmount = 0;
    private void Awake()
    {
        DontDestroyOnLoad(this.transform.gameObject);

        currentHealth = maxHealth;
        currentEnergy = maxEnergy;
    }

    public void saveCurrentGameData() {
        HealthManager healthManager = FindObjectOfType<HealthManager>();
        currentHealth = healthManager.currentHealth;
        currentEnergy = healthManager.currentEnergy;
    }

    public void saveLastScene(Vector3 doorMatPosition){
        this.lastSceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        this.lastScenePosition = doorMatPosition;
    }
}
