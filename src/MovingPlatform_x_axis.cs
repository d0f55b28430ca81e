using UnityEngine;

public class MovingPlatform_x_axis : MonoBehaviour
{
    public float speed;
    public float distance;
    // Set by ActivateLinkedObject; the platform stands still while false.
    public bool active = true;
    float xStartPosition;
    GameObject target;

    // Start is called before the first frame update
    void Start()
    {
        xStartPosition = transform.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        if (!active)
        {
            return;
        }
        // Reverses direction once it passes either end. The sign check stops it flipping again
        // while still past the end.
        if((speed < 0 && transform.position.x < xStartPosition) || (speed > 0 && transform.position.x > xStartPosition + distance))
        {
            speed *= -1f;
        }
        transform.position = new Vector3(
            transform.position.x + speed * Time.deltaTime, transform.position.y, transform.position.z);

        // A player on the platform gets its current speed as extra x velocity.
        if(target != null){
            target.GetComponent<PlayerControler>().externalMovementX = speed;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            target = other.gameObject;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            target.GetComponent<PlayerControler>().resetExternalMovement();
            target = null;
        }
    }
}
