using UnityEngine;
using UnityEngine.SceneManagement;

public class HurtPlayer : MonoBehaviour
{
    public int damageToGive = 1;

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player")
        {
            // Knockback points from this hazard toward the player. It is normalized so that
            // knockBackForce alone sets its strength.
            Vector3 direction = other.transform.position - transform.position;
            direction = direction.normalized;
            FindObjectOfType<HealthManager>().HurtPlayer(damageToGive, direction);
        }
    }
}
