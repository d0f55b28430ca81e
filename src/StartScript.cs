using UnityEngine.SceneManagement;
using UnityEngine;

public class StartScript : MonoBehaviour {
    private string instructionText = "Instructions: \nPress W, A, S, D to move\nUse mouse to look around\nPress Shift to shoot"; 
    private int buttonWidth = 200; // Width of the button 
    private int buttonHeight = 50; // Height of the button 
	
    void OnGUI() { 
		
        GUI.contentColor = Color.black; 
        GUI.Label(new Rect(10, 10, 250, 200), instructionText); 
        GUI.contentColor = Color.white; 
 
        // Calculate the button's position at the center of the screen 
        float buttonX = Screen.width / 2 - buttonWidth / 2; 
        float buttonY = Screen.height / 2 - buttonHeight / 2; 
 
        // Create a button at the center of the screen 
        if (GUI.Button(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), "Start Game")) { 
            // Load the first scene when the button is clicked 
             SceneManager.LoadScene(1); 
        } 
    }
}
