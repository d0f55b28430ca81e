/*
 * Selects which player model is shown: static setters record a chosen character that persists
 * across scene loads, and Start walks the Player's Chara child, activating the model whose name
 * matches that choice and deactivating the other two. Separate static methods show or hide an
 * object named Book.
 */
using UnityEngine;

public class EnableCharacter : MonoBehaviour
{
    private enum Character
    {
        Girl,
        Boy,
        Prof,
        Book
    }
    /// <summary>
    /// Boy is shown until a setter changes this.
    /// </summary>
    private static Character character = Character.Boy;
    // Start is called before the first frame update
    void Start()
    {
        // Only children of a direct child named Chara are checked; children not named Girl, Boy or
        // Prof are left as they are, so the Book value selects no model here.
        foreach (Transform spot in GameObject.Find("Player").transform)
        {
            if (spot.name == "Chara")
            {
                foreach (Transform child in spot.gameObject.transform)
                {
                    if (child.name == "Girl")
                    {
                        if (character == Character.Girl)
                        {
                            child.gameObject.SetActive(true);
                        }
                        else {
                            child.gameObject.SetActive(false);
                        }
                    }
                    else if (child.name == "Boy")
                    {
                        if (character == Character.Boy)
                        {
                            child.gameObject.SetActive(true);
                        }
                        else {
                            child.gameObject.SetActive(false);
                        }
                    }
                    else if (child.name == "Prof")
                    {
                        if (character == Character.Prof)
                        {
                            child.gameObject.SetActive(true);
                        }
                        else {
                            child.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    public static void setGirl() {
        character = Character.Girl;
    }
    public static void setBoy() {
        character = Character.Boy;
    }
    public static void setProf() {
        character = Character.Prof;
    }
    public static void setBook()
    {
        GameObject.Find("Book").SetActive(true);
    }
    public static void unsetBook()
    {
        GameObject.Find("Book").SetActive(false);
    }
}
