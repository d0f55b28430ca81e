/*
 * Button handlers that load scene build index 2, after recording the chosen character through
 * EnableCharacter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectCharacter : MonoBehaviour
{
    public void nextScene(){
        SceneManager.LoadScene(2);
    }

    public void selectGirl(){
        EnableCharacter.setGirl();
        SceneManager.LoadScene(2);
    }

    public void selectBoy(){
        EnableCharacter.setBoy();
        SceneManager.LoadScene(2);
    }
    
}
