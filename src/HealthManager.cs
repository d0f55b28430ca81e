/*
 * Tracks the player's health and energy and handles death and respawn. Start takes its values from
 * a GameData object found by tag, or starts both stats full from the inspector maxima. Update
 * kills the player below a fall height, runs the hit-invincibility flash and drives the
 * black-screen fades. HurtPlayer either knocks the player back and starts invincibility, or starts
 * RespawnCo when health reaches zero. RespawnCo hides the player, fades the screen, moves the
 * player to the stored respawn point and restores full health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HealthManager : MonoBehaviour
{
    public int maxHealth, currentHealth, maxEnergy, currentEnergy;
    public PlayerControler thePlayer;
    public float invincibilityLength;
    private float invincibilityCounter;
    public Renderer playerRenderer;
    private float flashCounter;
    public float flashLength = .1f;
    bool isRespawning;
    Vector3 respawnPoint;
    public float respawnLength;
    public GameObject deathEffect;
    public Image blackScreen;
    private bool isFadeToBlack, isFadeFromBlack;
    public float fadeSpeed, waitForFade;
    public HealthBar healthBar;
    public EnergyBar energyBar;
    public GameObject gameDataObject;
    public GameData gameData;
    private void Awake() {
        // Awake runs before any Start, so Start below and other scripts' Start methods can rely on
        // this lookup having been done.
        gameDataObject = GameObject.FindGameObjectWithTag("GameData");
    }
    // Start is called before the first frame update
    void Start()
    {
        // Without a GameData object, health and energy start at the maxima set in the inspector.
        if(gameDataObject != null) {
            gameData = gameDataObject.GetComponent<GameData>();
            Debug.Log("loading gameData");
            maxEnergy = gameData.maxEnergy;
            maxHealth = gameData.maxHealth;
            currentEnergy = gameData.currentEnergy;
            currentHealth = gameData.currentHealth;
        } else {
            currentHealth = maxHealth;
            currentEnergy = maxEnergy;
        }
        // The respawn point starts at the player's scene position and changes only through
        // SetSpawnPoint.
        respawnPoint = thePlayer.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // This check repeats every frame while the player stays below the height. During
        // RespawnCo, isRespawning blocks a second respawn, and the coroutine resets health
        // afterwards.
        if(thePlayer.transform.position.y < -30f) {
            killPlayer();
        }

        if (invincibilityCounter > 0) {
            invincibilityCounter -= Time.deltaTime;
            flashCounter -= Time.deltaTime;

            // The renderer toggles every flashLength seconds. For example, with
            // invincibilityLength 1 and flashLength 0.1, it toggles about ten times.
            if(flashCounter <= 0) {
                playerRenderer.enabled = !playerRenderer.enabled;
                flashCounter = flashLength;
            }

            // The toggle count can leave the renderer hidden, so it is forced visible when
            // invincibility ends.
            if(invincibilityCounter <= 0) {
                playerRenderer.enabled = true;
            }
        }

        if(isFadeToBlack) {
            blackScreen.color = new Color(
                blackScreen.color.r,
                blackScreen.color.g,
                blackScreen.color.b,
                Mathf.MoveTowards(blackScreen.color.a, 1f, fadeSpeed * Time.deltaTime)
            );

            // Mathf.MoveTowards returns the exact target once it is within one step, so this
            // equality check is reached.
            if(blackScreen.color.a == 1f) {
                isFadeToBlack = false;
            }
        }

        if (isFadeFromBlack)
        {
            blackScreen.color = new Color(
                blackScreen.color.r,
                blackScreen.color.g,
                blackScreen.color.b,
                Mathf.MoveTowards(blackScreen.color.a, 0f, fadeSpeed * Time.deltaTime)
            );

            if (blackScreen.color.a == 0f)
            {
                isFadeFromBlack = false;
            }
        }
    }

    /// <summary>
    /// Damage is ignored while invincibilityCounter is above zero, and this includes the 1000
    /// damage from killPlayer.
    /// </summary>
    public void HurtPlayer(int damage, Vector3 direction) {
        if(invincibilityCounter <= 0) {
            currentHealth -= damage;
            healthBar.setHealth(currentHealth);
            if (currentHealth <= 0)
            {
                // Health is not clamped at zero, and the bar is updated with the raw value before
                // the respawn starts.
                Respawn();
            }
            else
            {
                // The player survived, so they are knocked back and flash invisible-first for
                // invincibilityLength seconds.
                thePlayer.KnockBack(direction);
                invincibilityCounter = invincibilityLength;
                playerRenderer.enabled = false;
                flashCounter = flashLength;

            }
        }
        
    }

    /// <summary>
    /// Healing is capped at maxHealth. For example, 3 of max 5 plus 4 gives 5.
    /// </summary>
    public void HealPlayer(int amount) {
        currentHealth += amount;
        if(currentHealth > maxHealth)
        {
            currentHealth = maxHealth;
        }
        healthBar.setHealth(currentHealth);
    }

    public void IncreaseEnergy(int amount) {
        currentEnergy += amount;
        if (currentEnergy > maxEnergy)
        {
            currentEnergy = maxEnergy;
        }
        energyBar.setEnergy(currentEnergy);
    }

    /// <summary>
    /// This works like IncreaseEnergy with a fixed amount of 5 and the same cap.
    /// </summary>
    public void IncreaseEnergyRepeat(){
        currentEnergy += 5;
        if (currentEnergy > maxEnergy)
        {
            currentEnergy = maxEnergy;
        }
        energyBar.setEnergy(currentEnergy);
    }

    /// <summary>
    /// MeleeAttack and PlayerAimController check that currentEnergy is at least their cost before
    /// calling this method.
    /// </summary>
    public void ReduceEnergy(int amount) {
        currentEnergy -= amount;
        energyBar.setEnergy(currentEnergy);
    }

    public void Respawn() {
        if (!isRespawning)
        {
            // The isRespawning guard keeps overlapping deaths from starting a second coroutine.
            StartCoroutine("RespawnCo");
        }
    }

    public IEnumerator RespawnCo()
    {
        isRespawning = true;
        thePlayer.gameObject.SetActive(false);

        Instantiate(deathEffect, thePlayer.transform.position, thePlayer.transform.rotation);

        // The timeline is death effect, then respawnLength seconds, then fade to black, then
        // waitForFade seconds, then fade back while the player reappears.
        yield return new WaitForSeconds(respawnLength);
        isFadeToBlack = true;

        yield return new WaitForSeconds(waitForFade);
        // The fade to black is stopped here even if alpha has not reached 1, so the two fades
        // never run together.
        isFadeToBlack = false;
        isFadeFromBlack = true;
        
        isRespawning = false;

        thePlayer.gameObject.SetActive(true);

        CharacterController controller = thePlayer.GetComponent<CharacterController>();
        // The CharacterController is disabled so that setting transform.position teleports the
        // player and is not overridden by the controller.
        controller.enabled = false;

        thePlayer.transform.position = respawnPoint;
        thePlayer.resetMovement();
        controller.enabled = true;

        // Only health is restored, and energy keeps its value.
        currentHealth = maxHealth;
        healthBar.setHealth(maxHealth);

        // The respawned player gets the same invincibility flash as after a hit.
        invincibilityCounter = invincibilityLength;
        playerRenderer.enabled = false;
        flashCounter = flashLength;
    }

    public void SetSpawnPoint(Vector3 newPosition) {
        respawnPoint = newPosition;
    }

    public void killPlayer(){
        HurtPlayer(1000, Vector3.zero);
    }
}
