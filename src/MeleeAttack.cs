/*
 * Lets the player press X for a melee attack that spends 5 energy from the shared HealthManager.
 * The Attack coroutine sets isAttacking and the animator flag, and shows meleeBook after 0.01 s.
 * It then hides meleeBook after a further second and clears both flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeleeAttack : MonoBehaviour
{
    public GameObject melee;
    public bool isAttacking;
    public HealthManager manager;
    public Animator anim;
    public GameObject playerModel;
    public GameObject meleeBook;

    private int attackCost = 5;

    public GameData gameData;

    // Start is called before the first frame update
    void Start()
    {
       melee.SetActive(false);
       manager = FindObjectOfType<HealthManager>();
       GameObject gameDataObject = GameObject.FindGameObjectWithTag("GameData");
        if(gameDataObject != null) {
            gameData = gameDataObject.GetComponent<GameData>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Input is blocked when GameData disables it. The isAttacking check stops attacks from
        // overlapping.
        if((gameData == null || !gameData.disableInput) && Input.GetKeyDown(KeyCode.X) && !isAttacking && manager.currentEnergy >= attackCost){
            StartCoroutine("Attack");
        }
    }


    private IEnumerator Attack(){
        isAttacking = true;
        anim.SetBool("isHitting",true);
        manager.ReduceEnergy(attackCost);
        yield return new WaitForSeconds(0.01f);
        meleeBook.SetActive(true);
       
        yield return new WaitForSeconds(1f);
        meleeBook.SetActive(false);
        anim.SetBool("isHitting",false);
        isAttacking = false;
    }
}
