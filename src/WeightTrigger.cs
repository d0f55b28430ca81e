/*
 * Pressure plate that sinks by distance, at speed units per second, while anything stays in its
 * trigger, and rises back to its start height once it leaves. Plates can be chained: when this one
 * bottoms out it marks linkedObject as loaded, and while it rises it clears that flag, so the
 * linked plate follows it.
 */
using UnityEngine;

public class WeightTrigger : MonoBehaviour
{
    public float speed;
    public float distance;
    public float yStartPosition;
    public bool somethingOnTop;
    public WeightTrigger linkedObject;
    // Start is called before the first frame update
    void Start()
    {
        yStartPosition = this.transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        if (somethingOnTop)
        {
            moveDownPosition();
        }
        else
        {
            moveOriginalPosition();
        }
    }

    public void OnTriggerStay(Collider other)
    {
     // Any collider counts, not only the player.
     somethingOnTop = true;   
    }

    public void OnTriggerExit(Collider other)
    {
        somethingOnTop = false;
   }

    public void moveOriginalPosition()
    {
        if (this.transform.position.y < yStartPosition)
        {
            this.transform.position = new Vector3(this.transform.position.x, (this.transform.position.y + speed * Time.deltaTime), this.transform.position.z);
            if (linkedObject != null)
            {
                linkedObject.somethingOnTop = false;
            }
        }
    }
    public void moveDownPosition()
    {
        // Example with start y 2 and distance 0.5: it sinks while y is above 1.5, and only at or
        // below 1.5 does it push the linked plate down.
        if (this.transform.position.y > yStartPosition - distance)
        {
            this.transform.position = new Vector3(this.transform.position.x, (this.transform.position.y - speed * Time.deltaTime), this.transform.position.z);
        }
        else
        {
            if (linkedObject != null)
            {
                linkedObject.somethingOnTop = true;
            }
        }
    }
}
