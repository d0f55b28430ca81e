using UnityEngine;

/// <summary>
/// An object the player moves along while M is held; PlayerControler calls moveWithPlayer each
/// frame.
/// </summary>
public class MoveObject : MonoBehaviour
{
    public void moveWithPlayer(Vector3 moveDirection)
    {
        // moveDirection is the player's velocity, so one frame's movement is it times deltaTime.
        // The vertical part is dropped, as the Q push does.
        transform.position += new Vector3(moveDirection.x, 0, moveDirection.z) * Time.deltaTime;
    }
}
