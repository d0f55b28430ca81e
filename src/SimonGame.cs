/*
 * Runs a memory path puzzle on square block grids A (4x4), B (5x5) and C (6x6). A setWay call
 * builds a random path of block names from row 0 to the last row, and a coroutine lights it before
 * resetting the grid; meanwhile check answers ShowWay. Afterwards each step must match the head of
 * way, and emptying way opens that grid's gate. All state is static, and Start must set instance
 * before setWay runs.
 */
using UnityEngine;
using System.Collections;

public class SimonGame : MonoBehaviour
{
	public enum GameState
	{
		BlockRight,
		BlockWrong,
		GameInactive,
		GameEnded,
		ShowWay
	}
	private static string blockName = "";
	private enum path
	{
		A,
		B,
		C
	}
	public GameObject goGateA;
	public GameObject goGateB;
	public GameObject goGateC;
	public static SimonGame instance;
	private static BoxCollider bcGateALeft;
	private static BoxCollider bcGateARight;
	private static BoxCollider bcGateBLeft;
	private static BoxCollider bcGateBRight;
	private static BoxCollider bcGateCLeft;
	private static BoxCollider bcGateCRight;

	private static path currentPath = path.A;
	public static Animator gateA;
	public static Animator gateB;
	public static Animator gateC;
	/// <summary>
	/// Block names still to step on, in order; check removes from the front.
	/// </summary>
	public static System.Collections.ArrayList way = new System.Collections.ArrayList();
	/// <summary>
	/// Only its dimensions are used, as the grid size for path building and resetField.
	/// </summary>
	static int[,] game = new int[6,6];
	private static Color defaultCol = new Color(0.6f,0.6f,0.5411765f,1f);
	private static Color rightCol = new Color(0f,1f,0f,1f);
	private static Color idleCol = new Color(0.4f,1f,0.4f,1f);
	private static bool showWay = false;
    // Start is called before the first frame update
	void Start() 
	{
		instance = this;
		gateA = goGateA.GetComponent<Animator>();
		bcGateALeft = goGateA.transform.GetChild(2).gameObject.GetComponent<BoxCollider>();
		bcGateARight = goGateA.transform.GetChild(3).gameObject.GetComponent<BoxCollider>();

		gateB = goGateB.GetComponent<Animator>();
		bcGateBLeft = goGateB.transform.GetChild(2).gameObject.GetComponent<BoxCollider>();
		bcGateBRight = goGateB.transform.GetChild(3).gameObject.GetComponent<BoxCollider>();

		gateC = goGateC.GetComponent<Animator>();
		bcGateCLeft = goGateC.transform.GetChild(2).gameObject.GetComponent<BoxCollider>();
		bcGateCRight = goGateC.transform.GetChild(3).gameObject.GetComponent<BoxCollider>();

	}

	void Update() 
	{
	}


	public static void setWayA()
	{
		currentPath = path.A;
		setWay();
	}
	public static void setWayB()
	{
		currentPath = path.B;
		setWay();
	}
	public static void setWayC()
	{
		currentPath = path.C;
		setWay();
	}
	private static void setWay()
	{
		showWay = true;
		//Setze Automatisch ersten Block
		int y = Random.Range(0, 4);
		way = new System.Collections.ArrayList();
		if(currentPath == path.A)
		{
			y = Random.Range(0, 4);
			game = new int[4 ,4];
			blockName = "BlockA_";
		}
		else if(currentPath == path.B)
		{
			y = Random.Range(0, 5);
			game = new int[5 ,5];
			blockName = "BlockB_";
		}
		else
		{
			y = Random.Range(0, 6);
			game = new int[6 ,6];
			blockName = "BlockC_";
		}
		// Names join prefix, row digit and column digit, e.g. BlockB_03 for row 0, column 3.
		way.Add(blockName + "0" + y);
		// Example on grid A from column 2 with draws 1, 0, 1, 1: way becomes BlockA_02, BlockA_12,
		// BlockA_13, BlockA_23, BlockA_33.
		var startPos = y;
		//Searching the way:
		for (int i = 0; i < game.GetLength(0); i++) 
		{
			// i is the row and j the column. Adding (i, j+1) and letting j++ run moves right.
			// Adding (i+1, j) with i++ and j-- moves down, because the loop's j++ restores the
			// column. Adding (i, j-1) with j -= 2 moves left. Draws 0, 1 and 2 try right, down and
			// left.
			for (int j = startPos; j < game.GetLength(1); j++) 
			{
				// On the last row, i++ pushes i past the outer bound, so this break ends both
				// loops.
				if (i == game.GetLength(0) - 1) {
				i++; break;} //Via Break enden wir die Inner Loop
				y = Random.Range(0, 3);
				switch (y)
				{
					//geht nach Rechts
					case 0:
						// At the right edge it goes down when the left cell is on the path or j <=
						// 2, otherwise left.
						if ( j == game.GetLength(1) - 1)
						{
							if (way.Contains(blockName + i + (j - 1)) || j <= 2)
							{
								way.Add(blockName + (i + 1) + j);
								i++;
								j--;
							}
							else
							{
								way.Add(blockName + i + (j - 1));
								j -= 2;
							}
						}
						else if (way.Contains(blockName + i + (j + 1)))
						{
							// With the right cell taken, it goes left only if that cell is free, j
							// >= 2 and the coin flip returns 1; otherwise it goes down.
							if (way.Contains(blockName + i + (j - 1)) || j < 2 || Random.Range(0, 2) == 0)
							{
								way.Add(blockName + (i + 1) + j);
								i++;
								j--;
							}
							else
							{
								way.Add(blockName + i + (j - 1));
								j -= 2;
							}
						}
						else
						{
							way.Add(blockName + i + (j + 1));
						}
						break;
					//geht nach unten
					case 1:
						if ( i < game.GetLength(0))
						{
							way.Add(blockName + (i + 1) + j);
							i++;
							j--;
						}
						break;
					//geht nach links
					case 2:
						// Going left needs a free left cell and j > 2. Otherwise it goes right if
						// that cell is free, j is not the edge and the flip returns 1, else down.
						if ( way.Contains(blockName + i + (j - 1)) || j <= 2)
						{
							if (way.Contains(blockName + i + (j + 1)) || j == game.GetLength(1) - 1 || Random.Range(0, 2) == 0)
							{
								way.Add(blockName + (i + 1) + j);
								i++;
								j--;
							}
							else
							{
								way.Add(blockName + i + (j + 1));
							}
						}
						else
						{
							way.Add(blockName + i + (j - 1));
							j -= 2;
						}
						break;
				}
			}
		}

		// A static method cannot start a coroutine itself, so it runs on instance.
		instance.StartCoroutine(waiter());
	}

	/// <summary>
	/// Each block turns bright green for a second, then stays pale green until resetField recolours
	/// the grid.
	/// </summary>
	private static IEnumerator waiter() 
	{
		foreach (string step in way){
			GameObject block = GameObject.Find(step).transform.GetChild(1).gameObject;
			Renderer renderer = block.GetComponent<Renderer>();
			renderer.material.SetColor("_Color", rightCol);
			yield return new WaitForSeconds(1);
			renderer.material.SetColor("_Color", idleCol);
		}
		resetField();
	}

	private static void resetField()
	{


			// showWay is cleared only after the whole grid, not just the path, is back to the
			// default colour.
			for (int i = 0; i < game.GetLength(0); i++) 
			{
				for (int j = 0; j < game.GetLength(1); j++)
				{
					GameObject block = GameObject.Find(blockName + i + j).transform.GetChild(1).gameObject;
					Renderer renderer = block.GetComponent<Renderer>();
					renderer.material.SetColor("_Color", defaultCol);
				}
			}
			showWay = false;
	}
	//Returns the state of the game after the given block was stepped on
	public static GameState check(string blockName)
	{
		if (showWay)
		{
			return GameState.ShowWay;
		}
		else if (way.Count == 0)
		{
			return GameState.GameInactive;
		}
		else if ((string)way[0] == blockName)
		{
			way.RemoveAt(0);
			if (way.Count == 0)
			{
				// Finishing B or C also closes the previous gate and re-enables its colliders.
				if (currentPath == path.A)
				{
					gateA.SetBool("isOpen", true);
					bcGateALeft.enabled = false;
					bcGateARight.enabled = false;
				}
				else if (currentPath == path.B)
				{
					gateA.SetBool("isOpen", false);
					bcGateALeft.enabled = true;
					bcGateARight.enabled = true;
					gateB.SetBool("isOpen", true);
					bcGateBLeft.enabled = false;
					bcGateBRight.enabled = false;
				}
				else if (currentPath == path.C)
				{
					gateB.SetBool("isOpen", false);
					bcGateBLeft.enabled = true;
					bcGateBRight.enabled = true;
					gateC.SetBool("isOpen", true);
					bcGateCLeft.enabled = false;
					bcGateCRight.enabled = false;
				}
				return GameState.GameEnded;
			}
			else
			{
				return GameState.BlockRight;
			}
		}
		else
		{
			return GameState.BlockWrong;
		}
	}
}
