using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public int currentGold;
    public Text goldText;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void AddGold(int goldToAdd)
    {
        this.currentGold = this.currentGold + goldToAdd;
        // The label updates only here, so changing currentGold directly leaves it stale.
        goldText.text = "Gold: " + this.currentGold;
    }
}
