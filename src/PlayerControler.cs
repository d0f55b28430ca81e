/*
 * Moves the player with a CharacterController from Input System callbacks, adding gravity, jump,
 * knockback and moving-platform speed each frame. It also turns the model and rotates the camera
 * follow target with a clamped pitch. GameData.disableInput frees the cursor and locks movement.
 * While PlayerAimController.prepareToShoot is set, input movement stops and the model faces the
 * camera. A carried InteractObject is put down with E.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerControler : MonoBehaviour
{

    public CharacterController controller;

    public Vector3 moveDirection;
    /// <summary>
    /// gravityScale multiplies Physics.gravity.y, and knockBackTime is the number of seconds that
    /// input movement is ignored after a hit.
    /// </summary>
    private float moveSpeed = 10f, jumpForce = 15f, gravityScale = 5, knockBackForce = 15f, knockBackTime = 0.25f;
    private float knockBackCounter;

    public Animator anim;
    public float rotateSpeed;
    public GameObject playerModel;

    [Header("Input")]
    public Vector2 _move;
    public Vector2 _look;
    public float _jump;

    [Header("Camera")]
    public Vector3 nextPosition;
    public Quaternion nextRotation;
    public GameObject followTransform;
    public float rotationPower = 3f;
    public float rotationLerp = 0.5f;
    public CursorLockMode lockMode = CursorLockMode.Locked;

    public float aimValue;
    public float fireValue;
    public InteractObject currentObject;
    public PlayerAimController aimController;

    public MoveObject movableObject;

    public GameData gameData;
    public bool showCursor, lockMovement;

    // Coyote Time
    private float coyoteTime;
    // Need to be float since eventually need to compare with coyoteTime
    private const float const_maxCoyoteTime = 0.1f;
    /// <summary>
    /// Moving platforms write their speed here in units per second, and it is added to each frame's
    /// move.
    /// </summary>
    public float externalMovementX = 0;
    public float externalMovementZ = 0;

    public GameObject bottle;

    /// <summary>
    /// Each call flips aimValue between 0 and 1 and ignores the value passed in.
    /// </summary>
    public void OnAim(InputValue value){
        if(aimValue == 1f) {
            aimValue = 0f;
        }
        else{
            aimValue = 1f;
        }
    }

    public void OnMove(InputValue value)
    {
        _move = value.Get<Vector2>();
    }

    public void OnLook(InputValue value)
    {
        _look = value.Get<Vector2>();
    }

    /// <summary>
    /// A jump is stored only within the coyote window. It is applied later, on a frame where
    /// controller.isGrounded is true, and then cleared.
    /// </summary>
    public void OnJump(InputValue value)
    {
        if (isGrounded())
        {
            _jump = value.Get<float>();
        }
    }

    void Start()
    {
        controller = GetComponent<CharacterController>();
        aimController = GetComponent<PlayerAimController>();
         GameObject gameDataObject = GameObject.FindGameObjectWithTag("GameData");
        if(gameDataObject != null) {
            gameData = gameDataObject.GetComponent<GameData>();

         }
    }


    // Update is called once per frame
    void Update()
    {
        checkGameData();

        Cursor.visible = showCursor;
        Cursor.lockState = lockMode;

        if(!lockMovement) {
        // The bottle model is shown while an object is carried.
        bottle.SetActive(currentObject != null);
        if(currentObject != null && Input.GetKeyDown(KeyCode.E)){
            
            StartCoroutine("PutObjectDown");
        }

        // During knockback or while preparing a shot, input is skipped, so the velocity set by
        // KnockBack carries the player until the counter runs out.
        if (knockBackCounter <= 0 && !aimControllerPrepareShoot())
        {

            
            //store the y value from the previous frame
            float yStore = moveDirection.y;

            moveDirection = (transform.forward * _move.y) + (transform.right * _move.x);
            // Normalizing means any nonzero stick input gives full moveSpeed. For example, _move
            // (1,1) gives speed 10, not 14.1.
            moveDirection = moveDirection.normalized * moveSpeed;

            //assign the y from the previous frame
            // to keep the falling speed --> false if set y to 0
            moveDirection.y = yStore;

            if (controller.isGrounded)
            {
                // Grounded vertical speed resets to 0 and gravity then adds one frame's pull,
                // which keeps the controller pressed onto the ground.
                moveDirection.y = 0f;

                if(_jump == 1)
                {
                    moveDirection.y = jumpForce;
                    _jump = 0f;
                }
            }
            
        } else {
            knockBackCounter -= Time.deltaTime;

            // While a shot is being prepared, input and velocity are cleared so the player stands
            // still.
            if (aimControllerPrepareShoot()){
                resetMovement();
                moveDirection = Vector3.zero;
            }
        }

        
        // For example, with gravity -9.81 and a scale of 5 at 60 fps, this adds about -0.82 per
        // frame.
        moveDirection.y = moveDirection.y + (Physics.gravity.y * gravityScale * Time.deltaTime);
        // Platform motion is added for this frame's move only, so it does not pile up in the
        // velocity kept during knockback.
        Vector3 frameMove = new Vector3(moveDirection.x + externalMovementX, moveDirection.y, moveDirection.z + externalMovementZ);


        controller.Move(frameMove * Time.deltaTime);
        // coyoteTime counts the seconds since the controller was last grounded, and isGrounded()
        // uses it.
        if(controller.isGrounded){
            coyoteTime = 0f;
        }
        else{
            coyoteTime += Time.deltaTime;
        }
         ///for moveable obj
            if(movableObject != null && Input.GetKey(KeyCode.M))
            {
                StartCoroutine("MoveObject");
            }

        if (!aimControllerPrepareShoot()){
            if (_move.x != 0 || _move.y != 0)
            {
                // The root takes the camera target's yaw, and the model slerps toward the
                // horizontal move direction.
                transform.rotation = Quaternion.Euler(0f, followTransform.transform.rotation.eulerAngles.y, 0f);
                Quaternion newRotation = Quaternion.LookRotation(new Vector3(moveDirection.x, 0f, moveDirection.z));
                playerModel.transform.rotation = Quaternion.Slerp(playerModel.transform.rotation, newRotation, rotateSpeed * Time.deltaTime);
            }

           
        }

        rotateFollow();

        anim.SetBool("isGrounded",controller.isGrounded);
        // The Speed parameter is the sum of the absolute input axes, so it ranges from 0 to 2.
        anim.SetFloat("Speed", Mathf.Abs(_move.y) + Mathf.Abs(_move.x));
        }
        else {
            // With movement locked, nothing moves and the animator shows idle.
            anim.SetFloat("Speed", 0);
        }
    }

    /// <summary>
    /// The hit direction's y component is overwritten, so the player is thrown 15 horizontally per
    /// unit of direction and 15 upward.
    /// </summary>
    public void KnockBack(Vector3 direction)
    {
        knockBackCounter = knockBackTime;
        moveDirection = direction * knockBackForce;
        moveDirection.y = knockBackForce;

    }

    public void rotateFollow() {
         // Horizontal look input yaws the camera target, and vertical look input pitches it.
         followTransform.transform.rotation *= Quaternion.AngleAxis(_look.x * rotationPower, Vector3.up);
        followTransform.transform.rotation *= Quaternion.AngleAxis(-_look.y * rotationPower, Vector3.right);

        var angles = followTransform.transform.localEulerAngles;
        angles.z = 0;

        var angle = followTransform.transform.localEulerAngles.x;

        // Euler x is read in 0 to 360, so pitch is clamped to -20 to 40 degrees. For example, 300
        // becomes 340, 60 becomes 40, and 350 stays.
        if (angle > 180 && angle < 340)
        {
            angles.x = 340;
        }
        else if (angle < 180 && angle > 40)
        {
            angles.x = 40;
        }

        followTransform.transform.localEulerAngles = angles;

        nextRotation = Quaternion.Lerp(followTransform.transform.rotation, nextRotation, Time.deltaTime * rotationLerp);
        
            
            // The root takes the camera target's yaw. The last line below then zeroes the target's
            // local yaw, so the yaw is not applied twice.
            transform.rotation = Quaternion.Euler(0f, followTransform.transform.rotation.eulerAngles.y, 0f);
            if (aimControllerPrepareShoot()) {
                 playerModel.transform.rotation = Quaternion.Euler(0f, followTransform.transform.rotation.eulerAngles.y, 0f);
               
            }

        followTransform.transform.localEulerAngles = new Vector3(angles.x, 0, 0);
    }

    private IEnumerator PutObjectDown(){
       
        // The wait reuses the 0.1 s constant so the E press that picked the item up is not taken
        // again.
        yield return new WaitForSeconds(const_maxCoyoteTime);
        // A second E within the delay finds the item already put down.
        if (currentObject == null) yield break;
        currentObject.gameObject.transform.forward = followTransform.transform.forward;

        // The object is placed one unit ahead of the camera target and raised by 0.5.
        currentObject.gameObject.transform.position = followTransform.transform.forward + followTransform.transform.position;
        currentObject.gameObject.transform.position = new Vector3(currentObject.gameObject.transform.position.x,currentObject.gameObject.transform.position.y + 0.5f, currentObject.gameObject.transform.position.z);

        // The final rotation is fixed at -90 on x, which replaces the facing set above.
        currentObject.gameObject.transform.eulerAngles = new Vector3 (-90,0,0);

        //for orientation of plyame
        playerModel.transform.rotation = Quaternion.Euler(0, followTransform.transform.rotation.eulerAngles.y, 0);
        currentObject.gameObject.SetActive(true);
        currentObject = null;
    }

    ///for moveable object
    public void MoveObject()
    {
        Debug.Log("move obj");
        movableObject.moveWithPlayer(moveDirection);
    }

    public void resetMovement()
    {
        _move = Vector3.zero;
    }

    public bool isGrounded() {
        // This stays true for 0.1 s after leaving the ground, which lets a late jump press still
        // be stored.
        return coyoteTime < const_maxCoyoteTime;
    }

    public void checkGameData() {
        // Without GameData, the cursor and movement lock keep their inspector values.
        if(gameData != null) {
            if(gameData.disableInput) {
            showCursor = true;
            lockMode = CursorLockMode.None;
            lockMovement = true;
        }
        else {
            showCursor = false;
            lockMode = CursorLockMode.Locked;
            lockMovement = false;
            }
        }
      
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Holding Q while walking into a Moveable rigidbody sets its velocity to 2 times the
        // horizontal hit direction.
        if(hit.gameObject.CompareTag("Moveable") && Input.GetKey(KeyCode.Q) ) {

            float pushPower = 2f;

            Rigidbody rb = hit.collider.attachedRigidbody;
            if (rb == null || rb.isKinematic)
                return; //if it has no rigidbody or is kinematic, dont mess with it

            // Falling ones no longer act normal
            if (hit.moveDirection.y < -.3f)
                return;

            Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);

            rb.velocity = pushDir * pushPower;
        }
    }

    /// <summary>
    /// This returns false when there is no PlayerAimController.
    /// </summary>
    private bool aimControllerPrepareShoot()
    {
        if(aimController != null)
        {
            if(aimController.prepareToShoot)
            {
                return true;
            }
            return false;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// MovingPlatform_z_axis calls this when the player leaves, so the platform's speed stops being
    /// added.
    /// </summary>
    public void resetExternalMovement() {
        externalMovementX = 0;
        externalMovementZ = 0;
    }
}
