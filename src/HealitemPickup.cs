using UnityEngine;

public class HealitemPickup : MonoBehaviour
{
    public int value;
    public GameObject pickupEffect;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Heals by value before the pickup is removed.
            FindObjectOfType<HealthManager>().HealPlayer(value); // Find HealthManager
            // Destroy takes effect at the end of the frame, so the transform is still valid for
            // the effect below.
            Destroy(this.gameObject);
            Instantiate(pickupEffect, transform.position, transform.rotation);
        }
    }
}
