/*
 * Moves the object along its own forward each physics step, and resets it to y 0, z 1.85 after z
 * passes 50.
 */
using UnityEngine;

public class MovingGround : MonoBehaviour
{
    public float speed;

    private void Start()
    {
        
    }

    private void FixedUpdate()
    {  
        Vector3 dir = transform.rotation * Vector3.forward;
        float movementSpeed = speed * Time.deltaTime;
        transform.Translate(movementSpeed * dir, Space.World);
        if (transform.position.z > 50)
        {
            transform.position = new Vector3(transform.position.x, 0, 1.85f);
        }
    }

}
