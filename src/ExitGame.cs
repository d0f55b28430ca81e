using UnityEngine;

public class ExitGame : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Holding Escape quits; Application.Quit has no effect inside the editor.
        if (Input.GetKey("escape")) {
            Application.Quit();
        }
    }
}
