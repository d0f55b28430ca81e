/*
 * Switches between the main and aim cameras from PlayerControler.aimValue, and shows the reticle
 * shortly after aiming starts. OnFire fires an arrow costing 10 energy, and only while aiming,
 * idle, with enough energy and with input enabled. FireArrow sets prepareToShoot, which
 * PlayerControler reads to stop movement and turn the model to the camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerAimController : MonoBehaviour
{
    public PlayerControler input;
    public GameObject mainCamera, aimCamera, aimReticle, look;

    [SerializeField] private Transform firePosition;
    public GameObject arrowPrefab;
    public bool prepareToShoot;
    public HealthManager manager;
    private int shootCost = 10;
    public Animator anim;
    public GameData gameData;
    public void OnFire()
    {
        if(input.aimValue == 1 && !prepareToShoot && manager.currentEnergy >= shootCost && (gameData == null || !gameData.disableInput)){
            StartCoroutine(FireArrow());
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        input = GetComponent<PlayerControler>();
        mainCamera.SetActive(true);
        aimCamera.SetActive(false);
        aimReticle.SetActive(false);
        manager = FindObjectOfType<HealthManager>();
         GameObject gameDataObject = GameObject.FindGameObjectWithTag("GameData");
        if(gameDataObject != null) {
            gameData = gameDataObject.GetComponent<GameData>();
         }
    }

    // Update is called once per frame
    void Update()
    {
        // The activeInHierarchy checks make each camera swap run once per aim change rather than
        // every frame.
        if(input.aimValue == 1 && !aimCamera.activeInHierarchy)
        {
            mainCamera.SetActive(false);
            aimCamera.SetActive(true);
            // A reticle coroutine started during an earlier aim can still run, but it checks
            // aimValue again before showing the reticle.
            StartCoroutine(ShowReticle());
        }
        else if(input.aimValue != 1 && !mainCamera.activeInHierarchy)
        {
            mainCamera.SetActive(true);
            aimCamera.SetActive(false);
            aimReticle.SetActive(false);
        }

    }

    private IEnumerator ShowReticle()
    {
        // The reticle appears a quarter second after aiming starts, if still aiming. It uses
        // this.enabled, so a disabled component does not show it.
        yield return new WaitForSeconds(.25f);
        aimReticle.SetActive(this.enabled && input.aimValue == 1);
    }

    private IEnumerator FireArrow()
    {
        prepareToShoot = true;
        anim.SetBool("isThrowing",true);
        manager.ReduceEnergy(shootCost);

        // The 0.5 s wait lets the throw animation play before the arrow exists.
        yield return new WaitForSeconds(.5f);

        GameObject projectile = Instantiate(arrowPrefab);
        projectile.transform.forward = look.transform.forward;

        // The arrow spawns one unit ahead of firePosition and faces the look object's forward.
        // After 0.1 s, Fire is called on its ArrowProjectile.
        projectile.transform.position = firePosition.position + firePosition.forward;

        yield return new WaitForSeconds(.1f);
        projectile.GetComponent<ArrowProjectile>().Fire();
        anim.SetBool("isThrowing",false);
        prepareToShoot = false;
    }
}
