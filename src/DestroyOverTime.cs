using UnityEngine;

public class DestroyOverTime : MonoBehaviour
{
    public float lifetime;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        lifetime -= Time.deltaTime;

        // Once lifetime drops below zero, the object is scheduled for destruction.
        if (lifetime < 0) {
            Destroy(this.gameObject, lifetime);
        }
    }
}
