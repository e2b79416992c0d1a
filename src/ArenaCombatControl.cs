/*
 * Drives a side-view fighter with a Rigidbody2D and Animator. Each frame, Update reads the
 * horizontal axis and runs movement, facing, tilt correction, attack, block and jump in that
 * order. Block and Movement share canMove, so holding E freezes horizontal control. canJump is set
 * by touching a ground-tagged collider and cleared by a jump. The attack cooldown comes from the
 * selected entry of weapons, which WeaponShopButton can switch by index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ArenaCombatControl : MonoBehaviour
{

    private Rigidbody2D Player;
    private Animator myAnimator;
    [SerializeField]
    private float speed;
    private bool LookRight = true;
    private bool canJump = false;
    private float attackSpeedCooldown = 0;
    private bool canMove = true;
    public WeaponStats[] weapons;
    public int currentWeapon;


    void Start()
    {

        // Writes into the referenced WeaponStats object itself, so any other component holding
        // that object also sees attackSpeed 1; currentWeapon must already be a valid index here.
        weapons[currentWeapon].attackSpeed = 1;
        Player = GetComponent<Rigidbody2D>();
        myAnimator = GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        float horizontal = Input.GetAxis("Horizontal");

        Movement(horizontal);
        FlipPlayer(horizontal);
        RotatePlayerZaxis(horizontal);
        Attack();
        Block();
        Jump();
    }

    void Movement(float horizontal)
    {
        if (canMove)
        {
            // Keeps the current vertical velocity so gravity and jumps are not cancelled by
            // horizontal input.
            Player.velocity = new Vector2(speed * horizontal, Player.velocity.y);
            myAnimator.SetFloat("speed", Mathf.Abs(horizontal));
        }

    }

    void Attack()
    {
        // The cooldown drains every frame, pressed or not; with attackSpeed 1, a press at t=0
        // blocks further attacks until about t=1.
        attackSpeedCooldown -= Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.Space) && attackSpeedCooldown <= 0)
        {
            attackSpeedCooldown = weapons[currentWeapon].attackSpeed;
            myAnimator.SetBool("attack", true);
        }
        else
        {
            // The attack flag is true only on the frame of an accepted press.
            myAnimator.SetBool("attack", false);
        }
    }

    void Block()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            myAnimator.SetBool("block", true);
            // Stops sliding at once; Movement skips its velocity writes while canMove is false, so
            // the fighter stays put until E is released.
            Player.velocity = Vector2.zero;
            canMove = false;
        }
        if (Input.GetKeyUp(KeyCode.E))
        {
            myAnimator.SetBool("block", false);
            canMove = true;
        }
    }

    void Jump()
    {

        if (Input.GetKeyDown(KeyCode.W) && canJump == true)
        {
            // One jump per landing: only OnCollisionEnter2D with a ground-tagged object turns it
            // back on.
            canJump = false;
            Player.AddForce(new Vector2(0, 300));
            
        }

    }

    void FlipPlayer(float horizontal)
    {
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

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "ground")
        {
            canJump = true;
        }
    }
}
