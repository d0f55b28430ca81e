/*
 * Colours a floor block when the player first steps on it, using the verdict SimonGame.check
 * returns for this object's name: green for a right or final step, crimson for a wrong one, which
 * also reloads the current level.
 */
using UnityEngine;

public class BlockController : MonoBehaviour
{
	private Animator anim;

	private GameObject cube;
	private Renderer renderer;
	private Color defaultCol = new Color(0.6f,0.6f,0.5411765f,1f);
	private Color rightCol = new Color(0f,1f,0f,1f);
	private Color wrongCol = new Color(0.8627451f,0.078431375f,0.23529412f,1f);

	void Start() 
	{
		anim = GetComponent<Animator>();
		cube = gameObject.transform.GetChild(1).gameObject;
        renderer = cube.GetComponent<Renderer>();
		renderer.material.SetColor("_Color", defaultCol);
	}

	void OnTriggerEnter(Collider other) 
	{
		// hasStepped is set only for the three verdicts that recolour the block, so during ShowWay
		// or GameInactive the same block can be triggered again.
		if (other.CompareTag("Player") && !anim.GetBool("hasStepped"))
		{
			var state = SimonGame.check(name);
			if (state == SimonGame.GameState.BlockRight) {
			anim.SetBool("hasStepped", true);
			//change color:
			
			renderer.material.SetColor("_Color", rightCol);
		   }
		   else if (state == SimonGame.GameState.BlockWrong) {
			anim.SetBool("hasStepped", true);
			//change color:
			renderer.material.SetColor("_Color", wrongCol);
			Application.LoadLevel (Application.loadedLevel);
		   }
		   else if (state == SimonGame.GameState.GameEnded) {
			anim.SetBool("hasStepped", true);
			renderer.material.SetColor("_Color", rightCol);
		   }

		}
    }

	void OnTriggerExit(Collider other) 
	{
		if (other.CompareTag("Player"))
		{
		}
	}
}
