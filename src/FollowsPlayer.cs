/*
 * Drives an enemy that chases the Player within distanceToFollow, walks back to its start point
 * when the Player is farther away, and hurts the Player on contact. Update picks a direction and
 * speed each frame, and FixedUpdate applies them through the Rigidbody. An Attack-tagged trigger
 * stuns it for 10 seconds, during which it stands still reading a book and deals no damage.
 */
using UnityEngine;

public class FollowsPlayer : MonoBehaviour
{

    public int damageToGive = 20;
    public Transform player;
    public bool allowedToFollow = true;
    Vector3 movement;
    Rigidbody rb;
    public Vector3 direction;
    public float moveSpeed;
    public float distance;
    public float distanceOrigin;
    public Vector3 startPosition;
    public Animator anim;
    public float distanceToFollow;
    public float stunnedTime = 0;

    // Start is called before the first frame update
    void Start()
    {         
        this.startPosition = this.transform.position;
        this.player = GameObject.Find("Player").transform;
        this.rb = GetComponent<Rigidbody>();
        anim.SetBool("isGrounded", true);
    }

    // Update is called once per frame
    void Update()
    {
        this.distance = Vector3.Distance(transform.position, player.position);
        this.distanceOrigin = Vector3.Distance(this.startPosition, this.transform.position);
        // stunnedTime starts at 0, so this test also holds on the first frame; after a stun it
        // counts down from 10 until it drops below 0.
        if (this.stunnedTime >= 0) {
            this.stunnedTime -= Time.deltaTime;
            anim.SetBool("isReading",true);
            showBook(true);
            this.movement = Vector3.zero;
            return;
        }
        anim.SetBool("isReading",false);
        showBook(false);

        if (this.distance < this.distanceToFollow)
        {
            followPlayer();
        }
        else if (this.distanceOrigin > 2)
        {
            moveSpeed = 3f;
            goBackToOrigin();
        }
        else
        {
            moveSpeed = 0;
        }

        
        anim.SetFloat("Speed", Mathf.Abs(moveSpeed));
    }

    void OnTriggerEnter(Collider other)
    {
        // While stunned it neither hurts the Player nor restarts the stun timer.
        if (stunnedTime > 0) { return; }
        if (other.gameObject.tag == "Player") {
            Vector3 damageDirection = (other.transform.position - transform.position);
            damageDirection = damageDirection.normalized;
            FindObjectOfType<HealthManager>().HurtPlayer(this.damageToGive, damageDirection);
        }
        if (other.gameObject.tag == "Attack") {
            Debug.Log("Enemy stunned");
            stunEnemy();
        }
    }

    void followPlayer()
    {
        lookAtPlayer(true);

        if (this.allowedToFollow)
        {
            this.moveSpeed = 5;
            this.direction = player.position - transform.position;
            this.direction.Normalize();
            movement = direction;
        }
    }

    public void goBackToOrigin()
    {
        lookAtPlayer(false);
        this.direction = this.startPosition - this.transform.position;
        this.direction.Normalize();
        movement = direction;
    }

    void FixedUpdate(){
        moveCharacter(movement);
    }

    void moveCharacter(Vector3 direction){
       // Inside FixedUpdate Time.deltaTime is the fixed step, so 5 units per second with a 0.02 s
       // step moves 0.1 units per call.
       this.rb.MovePosition((transform.position + (direction * moveSpeed * Time.deltaTime)));
    }

    void lookAtPlayer(bool looksAtPlayer){
        if (looksAtPlayer){
            lookAtPosition(player.position);   
        } else {
            lookAtPosition(this.startPosition);
        }
    }

    void lookAtPosition(Vector3 position) {
        transform.LookAt(position);
        // Keeping only the yaw turns the enemy toward the target without tilting it.
        var rotation = transform.rotation.eulerAngles;
        rotation.x = 0f;
        rotation.z = 0f;
        transform.rotation = Quaternion.Euler(rotation);
    }

    void showBook(bool show)
    {
        // Requires a child Chara that holds a child prof_book.
        Transform child = this.transform.Find("Chara").Find("prof_book");
        child.gameObject.SetActive(show);
    }

    public void stunEnemy() {
        Debug.Log("hitting enemy");
        this.stunnedTime = 10;
    }
}
