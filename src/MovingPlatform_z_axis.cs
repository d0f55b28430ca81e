/*
 * Moves a platform back and forth along world z, between its start z and start plus distance,
 * reversing speed at either end. While the player stays in the trigger, each frame copies the
 * current speed into PlayerControler.externalMovementZ so the player rides along. Leaving the
 * trigger clears it.
 */
using UnityEngine;

public class MovingPlatform_z_axis : MonoBehaviour
{
    public float speed;
    public float distance;
    float zStartPosition;
    GameObject target;

    // Start is called before the first frame update
    void Start()
    {
        zStartPosition = transform.position.z;
    }

    // Update is called once per frame
    void Update()
    {
        // Speed flips only when moving past an end. This keeps a platform that overshoots from
        // flipping again on the next frame.
        if((speed < 0 && transform.position.z < zStartPosition) || (speed > 0 && transform.position.z > zStartPosition + distance))
        {
            speed *= -1f;
        }
        transform.position = new Vector3(
            transform.position.x, transform.position.y, transform.position.z + speed * Time.deltaTime);

        if(target != null){
            target.GetComponent<PlayerControler>().externalMovementZ = speed;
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
