/*
 * Shows energy on a UI slider coloured by a gradient, initialised in Start from the GameData
 * object found in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyBar : MonoBehaviour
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
            setMaxEnergy(gameData.maxEnergy);
            setEnergy(gameData.currentEnergy);
        } else {
            Debug.Log("GameData not found, check logic!");
        }
    }

    public void setEnergy(int energy)
    {
        slider.value = energy;
        // normalizedValue maps the value into 0 to 1 across the slider range, so 25 of 100 gives
        // 0.25 and picks that point of the gradient.
        fill.color = gradient.Evaluate(slider.normalizedValue);
    }

    public void setMaxEnergy(int energy)
    {
        slider.value = energy;
        slider.maxValue = energy;

        fill.color = gradient.Evaluate(1.0f);
    }
}
