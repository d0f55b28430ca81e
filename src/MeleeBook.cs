using UnityEngine;

public class MeleeBook : MonoBehaviour
{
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
        if (other.CompareTag("Enemy"))
        {
            // Every Enemy-tagged collider must carry FollowsPlayer, or GetComponent returns null
            // and this throws.
            other.gameObject.GetComponent<FollowsPlayer>().stunEnemy();
        }
    }
}
