/*
 * Makes a platform vanish some time after the Player touches it and reappear later: the trigger
 * starts the first countdown, whose expiry hides the mesh and collider and starts the second,
 * whose expiry shows them again.
 */
using UnityEngine;

public class DisappearPlatform : MonoBehaviour
{
    public float timeToRespawn;
    public float timeToWaitForDespawn;

    private bool startCountdownDisappear = false;
    private bool startCountdownRespawn = false;

    public BoxCollider boxCollider;
    public MeshRenderer meshRenderer;
    // Start is called before the first frame update
    void Start()
    {
        this.meshRenderer = this.GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (this.startCountdownDisappear) {
            // timeToRespawn times the delay before the platform disappears; both timers are reset
            // to 3, so Inspector values apply to the first cycle only.
            this.timeToRespawn -= Time.deltaTime;
            if (this.timeToRespawn < 0) {
                this.boxCollider.enabled = false;
                this.meshRenderer.enabled = false;
                this.startCountdownDisappear = false;
                this.startCountdownRespawn = true;
                this.timeToRespawn = 3;
            }
        }

        // Runs in the same frame the first countdown ends, so the hidden time starts counting at
        // once.
        if (this.startCountdownRespawn) {
            this.timeToWaitForDespawn -= Time.deltaTime;

            if (this.timeToWaitForDespawn < 0)
            {
                this.boxCollider.enabled = true;
                this.meshRenderer.enabled = true;
                this.startCountdownRespawn = false;
                this.timeToWaitForDespawn = 3;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player")) {
            this.startCountdownDisappear = true;
        }
    }
}
