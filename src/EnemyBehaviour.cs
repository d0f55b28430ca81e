using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBehaviour : MonoBehaviour
{

    public int enemyHealth = 3;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (enemyHealth <= 0) {
            StartCoroutine("Despawn");
        }
    }

    void OnTriggerEnter(Collider other)
    {
    }

    IEnumerator Despawn()
    {
        yield return new WaitForSeconds(1f);
        // Runs one second after health reaches zero.
        Destroy(gameObject);
    }

    /// <summary>
    /// Each hit removes one point; with the default health of 3, three hits reach zero.
    /// </summary>
    public void hurtEnemy()
    {
        this.enemyHealth -= 1;
        Debug.Log("Enemy lost health");
    }
}
