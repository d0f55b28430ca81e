/*
 * Shows health on a UI slider coloured by a gradient, initialised in Start from the GameData
 * object found in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Slider slider;
    public Gradient gradient;
    public Image fill;

    public GameObject gameDataObject;
    public GameData gameData;

    private void Awake()
    {
        this.gameDataObject = GameObject.FindGameObjectWithTag("GameData");
    }

    // Start is called before the first frame update
    void Start()
    {
        if (gameDataObject != null) {
            gameData = gameDataObject.GetComponent<GameData>();
            setMaxHealth(gameData.maxHealth);
            setHealth(gameData.currentHealth);
        } else {
            Debug.Log("GameData not found, check logic!");
        }
    }

    public void setHealth(int health)
    {
        slider.value = health;
        // normalizedValue maps the value into 0 to 1 across the slider range, so 25 of 100 gives
        // 0.25 and picks that point of the gradient.
        fill.color = gradient.Evaluate(slider.normalizedValue);
    }

    public void setMaxHealth(int health)
    {
        slider.value = health;
        slider.maxValue = health;

        fill.color = gradient.Evaluate(1.0f);
    }
}
