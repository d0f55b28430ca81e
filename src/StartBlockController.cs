/*
 * Animates a start block while the player stands on it and, on the first step onto a block named
 * startA, startB or startC, calls the matching SimonGame way setter.
 */
using UnityEngine;

public class StartBlockController : MonoBehaviour
{
    private Animator anim;

    private string startName = "startA";

    /// <summary>
    /// Per-instance one-shot flags; once cleared they are never set back, so later steps only
    /// animate.
    /// </summary>
    private bool activeA = true;
    private bool activeB = true;
    private bool activeC = true;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            anim.SetBool("hasStepped", true);
            Debug.Log("anim " + anim + " name: " + this.name);

            // Matching is by GameObject name, so a block with any other name just animates.
            if(this.name == "startA" && activeA == true)
            {
                SimonGame.setWayA();
                activeA = false;
            }
            else if (this.name == "startB" && activeB == true)
            {
                SimonGame.setWayB();
                activeB = false;
            }
            else if (this.name == "startC" && activeC == true)
            {
                SimonGame.setWayC();
                activeC = false;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Clearing the bool on exit lets the step animation replay on every visit.
            anim.SetBool("hasStepped", false);
        }
    }
}
