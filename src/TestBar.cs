/*
 * Test driver for the health and energy bars: sizes them from GameData, then each T press lowers
 * health by 20 and energy by 15.
 */
using UnityEngine;

public class TestBar : MonoBehaviour
{
    public HealthBar healthBar;
    public EnergyBar energyBar;
    GameData gamedata;
    int currentHealth = 100;
    int currentEnergy = 100;

    void Awake()
    {
        gamedata = FindObjectOfType<GameData>();
    }
    void Start()
    {
        energyBar.setMaxEnergy(gamedata.maxEnergy);
        healthBar.setMaxHealth(gamedata.maxHealth);
        
    }

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.T)) {
            // There is no lower bound, so after six presses health is -20.
            currentHealth-=20;
            currentEnergy-=15;
            energyBar.setEnergy(currentEnergy);
            healthBar.setHealth(currentHealth);
        
        }
    }
}
