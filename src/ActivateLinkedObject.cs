/*
 * Keeps a linked x-axis moving platform switched off from Start until any collider tagged Attack
 * enters this object's trigger.
 */
using UnityEngine;

public class ActivateLinkedObject : MonoBehaviour
{
    public MovingPlatform_x_axis linkedObject;

    void Start()
    {
        linkedObject.active = false;
    }

    void Update()
    {
    }

    private void OnTriggerEnter(Collider other){
        if (other.CompareTag("Attack"))
        {
            linkedObject.active = true;
        }
    }
}
