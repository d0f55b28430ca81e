/*
 * Plays a chest's opening animation when the player enters its trigger, then disables the box
 * collider so it cannot fire again.
 */
using UnityEngine;

public class ChestController : MonoBehaviour
{
	private Animator anim;
	private BoxCollider collider;

	void Start() 
	{
		anim = GetComponent<Animator>();
		collider = GetComponent<BoxCollider>();
	}

	void OnTriggerEnter(Collider other) 
	{
		if (other.CompareTag("Player"))
		{
			Debug.Log("OnTriggerEnter " + name);
			anim.SetBool("isOpen", true);
            collider.isTrigger = false;
			collider.enabled = false;
		}
    }
}
