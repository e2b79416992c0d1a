/*
 * Drives a top-down player with a Rigidbody2D and Animator. It reads both input axes each frame
 * and runs movement, facing, tilt correction, attack and block in that order. Block and Movement
 * share canMove, so holding E stops all movement until release. There is no jump, and the attack
 * cooldown is a fixed second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class PlayerMovement : MonoBehaviour {

    private Rigidbody2D Player;
    private Animator myAnimator;
    [SerializeField]
    private float speed;
    bool LookRight = true;
    float attackSpeedCooldown = 0;
    private bool canMove = true;

    // Use this for initialization
    void Start () {
        Player = GetComponent<Rigidbody2D>();
        myAnimator = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");

        Movement(horizontal, vertical);
        FlipPlayer(horizontal);
        RotatePlayerZaxis(horizontal);
        attack();
        block();


    }

    void Movement(float horizontal, float vertical)
    {
        if (canMove)
        {
            // Both axes set velocity directly, so the vertical velocity is overwritten each frame;
            // full diagonal input moves about 1.41 times speed overall.
            Player.velocity = new Vector2(speed * horizontal, speed * vertical);
            // The animator speed is the sum of both axes, so it reaches 2 on a full diagonal.
            myAnimator.SetFloat("speed", Mathf.Abs(horizontal) + Mathf.Abs(vertical));

        }

    }
    void attack()
    {
        attackSpeedCooldown -= Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.Space) && attackSpeedCooldown <= 0)
        {
            // Drains each frame; after a press at t=0 the next attack is accepted once a second
            // has passed.
            attackSpeedCooldown = 1f;
            myAnimator.SetBool("attack", true);
        }
        else
        {
            myAnimator.SetBool("attack", false);
        }
    }

    void block()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            myAnimator.SetBool("block", true);
            Player.velocity = Vector2.zero;
            // Zeroed once on press; Movement then skips its writes until E is released.
            canMove = false;
        }
        if (Input.GetKeyUp(KeyCode.E))
        {
            myAnimator.SetBool("block", false);
            canMove = true;
        }
        
    }

    void FlipPlayer(float horizontal)
    {
        // Zero input keeps the current facing; a change of sign negates localScale.x, mirroring
        // the sprite and its children.
        if ((horizontal > 0 && !LookRight) || horizontal < 0 && LookRight)
        {
            LookRight = !LookRight;
            Vector3 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;
        }
    }

    void RotatePlayerZaxis(float horizonal)
    {
        Vector3 rotationEulerAngle = gameObject.transform.rotation.eulerAngles;
        Vector3 positionPlayer = transform.localPosition;
        // Outside x -4..5 the rotation is fully reset. Inside that range, only a z tilt of more than
        // 90 degrees either way is set back to 0. eulerAngles run 0..360, so z is read as -180..180.
        if (positionPlayer.x < -4.0f || positionPlayer.x > 5.0f)
        {
            transform.localRotation = Quaternion.identity;
        }
        else
        {
            if (rotationEulerAngle.z > 180.0f)
            {
                rotationEulerAngle.z -= 360.0f;
            }
            if (rotationEulerAngle.z > 90.0f)
            {
                rotationEulerAngle.z = 0f;
                transform.rotation = Quaternion.Euler(rotationEulerAngle);
            }
            if (rotationEulerAngle.z < -90.0f)
            {
                rotationEulerAngle.z = 0f;
                transform.rotation = Quaternion.Euler(rotationEulerAngle);
            }
        }
    }
}
