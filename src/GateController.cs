/*
 * Opens a gate when the scene starts by switching off the box colliders of its third and fourth
 * children, the two wings, and setting the animator's isOpen flag.
 */
using UnityEngine;

public class GateController : MonoBehaviour
{
    private static Animator anim;

    void Start() 
    {
        anim = GetComponent<Animator>();
        openGate();
    }

    void openGate() {
 		GameObject gateLeft = gameObject.transform.GetChild(2).gameObject;
		BoxCollider colLeft = gateLeft.GetComponent<BoxCollider>();
		colLeft.enabled = false;
		GameObject gateRight = gameObject.transform.GetChild(3).gameObject;
		BoxCollider colRight = gateRight.GetComponent<BoxCollider>();
		colRight.enabled = false;
        anim.SetBool("isOpen", true);
    }

    void closeGate() {
        anim.SetBool("isOpen", false);
    }
}
