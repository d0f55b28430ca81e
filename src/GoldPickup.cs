using UnityEngine;

public class GoldPickup : MonoBehaviour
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
            FindObjectOfType<GameManager>().AddGold(value);
            // Destroy takes effect at the end of the frame, so the transform is still valid for
            // the effect below.
            Destroy(this.gameObject);
            Instantiate(pickupEffect, transform.position, transform.rotation);
        }
    }
}
