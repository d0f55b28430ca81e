/*
 * Pushes a ball along x with a constant force every physics step, and when it enters a DespawnBall
 * trigger stops it and puts it back at its start position.
 */
using UnityEngine;

public class RespawnBall : MonoBehaviour
{

    public Vector3 startPosition;
    public Rigidbody myRigidBody;
    public float forceDirection;

    // Start is called before the first frame update
    void Start()
    {
        startPosition = this.transform.position;
        myRigidBody = this.GetComponent<Rigidbody>();
    }

    void FixedUpdate(){
         myRigidBody.AddForce(new Vector3(forceDirection,0,0));
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("DespawnBall"))
        {
            myRigidBody.velocity = Vector3.zero;
            this.transform.position = startPosition;
        }
    }
}
