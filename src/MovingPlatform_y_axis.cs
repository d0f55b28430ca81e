using UnityEngine;

public class MovingPlatform_y_axis : MonoBehaviour
{
    public float speed;
    public float distance;
    float yStartPosition;
    GameObject target;

    // Start is called before the first frame update
    void Start()
    {
        yStartPosition = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        // Reverses direction once it passes either end. The sign check stops it flipping again
        // while still past the end. For example, start 2 and distance 3 keep it near 2 to 5.
        if((speed < 0 && transform.position.y < yStartPosition) || (speed > 0 && transform.position.y > yStartPosition + distance))
        {
            speed *= -1f;
        }
        transform.position = new Vector3(
            transform.position.x, transform.position.y + speed * Time.deltaTime, transform.position.z);
    }


    
}
