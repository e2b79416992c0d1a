/*
 * Runs an enemy fighter from a decision tree that is built in Start and searched once per frame.
 * Start snapshots the static EnemyHealth and PlayerHealth values so the low-health tests can
 * compare against half of them. The d_ methods are the tests and the a_ methods the leaf actions;
 * some tests also set Animator values as a side effect. Needs a Rigidbody2D, an Animator and a
 * Player-tagged object in the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyAI : MonoBehaviour {

    public DecisionTree root;
    Transform target;
    Rigidbody2D Enemy;
    Animator myAnimator;
    float enemyHealth;
    float playerHealth;
    float speed = 1;
    bool LookRight;
    public bool set;

	// Use this for initialization
	void Start () {

        enemyHealth = EnemyHealth.health;
        playerHealth = PlayerHealth.health;

        root = new DecisionTree();
        target = GameObject.FindGameObjectWithTag("Player").transform;
        myAnimator = GetComponent<Animator>();
        Enemy = GetComponent<Rigidbody2D>();
        BuildDecisionTree();

    }

    // Update is called once per frame
    void Update () {

        // The tree is evaluated from the root every frame, so one leaf action runs per frame.
        root.search();

    }
    public bool d_inAttackRange()
    {
        // Within 1.5 units the run animation stops; outside it the attack and block flags are
        // cleared before the chase leaf runs.
        if(Vector3.Distance(transform.position, target.position) < 1.5f)
        {
            myAnimator.SetFloat("speed", 0f);
            return true;
        }
        myAnimator.SetBool("block", false);
        myAnimator.SetBool("attack", false);
        return false;
    }

    public bool d_isPlayerAttacking()
    {

        // Returns false only on the frame Space is pressed within 6 units; the tree sends true to
        // Attack and false to Block, so the enemy blocks on that frame.
        if(Input.GetKeyDown(KeyCode.Space) && Vector3.Distance(transform.position, target.position) < 6f)
        {
            return false;
        }
        return true;
    }

    public bool d_isPlayerHpLow()
    {
        // True while current health is below half the snapshot: with a start of 100, true below
        // 50.
        if(PlayerHealth.health < playerHealth/2)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool d_isHpLow()
    {
        // Same half-of-snapshot rule as the player test: with 300 at start, true below 150.
        if (EnemyHealth.health < enemyHealth/2)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool randomDecision75()
    {
        int randomNumber = Random.Range(1, 4);
        if (randomNumber == 1)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    public void a_attack()
    {
        
        Debug.Log("attacking");
        
        myAnimator.SetFloat("speed", 0f); 
        myAnimator.SetBool("attack", true);
        Enemy.velocity = Vector2.zero;


    }

    public void a_block()
    {
        Debug.Log("run");
        // On a draw of 1, half the time, the enemy halts, drops its attack flag and raises its
        // block.
        int run = Random.Range(0, 2);
        if (run == 1)
        {
            myAnimator.SetBool("attack", false);
            myAnimator.SetBool("block", true);
            Enemy.velocity = Vector2.zero;
        }
        if(run == 2)
        {
            Enemy.AddForce(new Vector2(-50, 500));
        }
    }

    public void poison()
    {
        Debug.Log("Performing Poison Attack");
    }

    public void a_moveToPlayer()
    {
        Debug.Log("moving");
        myAnimator.SetFloat("speed", 1f);
        // Moves at most speed * deltaTime toward the target: with speed 1 at 60 fps, about 0.017
        // units per frame.
        transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);

        // Picks one of two fixed rotations by which side the target is on: the y-only quaternion
        // when the target is left or level, identity when it is to the right.
        if(target.transform.position.x <= transform.position.x)
        {
            transform.rotation = new Quaternion(0, 180f, 0, 0);
        }
        else if(target.transform.position.x >= transform.position.x)
        {
            transform.rotation = Quaternion.identity;
        }

    }

    public void a_moveFromPlayer()
    {
        Debug.Log("moving");
        myAnimator.SetFloat("speed", 1f);
        // A negative step makes MoveTowards move away from the target by the same amount.
        transform.position = Vector2.MoveTowards(transform.position, target.position, -speed * Time.deltaTime);

        if (target.transform.position.x <= transform.position.x)
        {
            transform.rotation = new Quaternion(0, 180f, 0, 0);
        }
        else if (target.transform.position.x >= transform.position.x)
        {
            transform.rotation = Quaternion.identity;
        }

    }

    /// <summary>
    /// Each node is a separate DecisionTree; the root tests attack range, sending in-range frames
    /// to the player-attacking test and out-of-range frames to the chase leaf.
    /// </summary>
    public void BuildDecisionTree()
    {
        DecisionTree Block = new DecisionTree();        
        Block.setAction(a_block);
                
        DecisionTree ChasePlayer = new DecisionTree();        
        ChasePlayer.setAction(a_moveToPlayer);
        
        DecisionTree Attack = new DecisionTree();      
        Attack.setAction(a_attack);

        DecisionTree Run = new DecisionTree();            
        Run.setAction(a_moveFromPlayer);

        DecisionTree CheckOwnHp = new DecisionTree();
        CheckOwnHp.setDecision(d_isHpLow);
        CheckOwnHp.setLeft(Run);
        CheckOwnHp.setRight(Attack);

        DecisionTree CheckEnemyHp = new DecisionTree();
        CheckEnemyHp.setDecision(d_isPlayerHpLow);
        CheckEnemyHp.setLeft(Attack);
        CheckEnemyHp.setRight(CheckOwnHp);

        DecisionTree CheckPlayerAttacking = new DecisionTree();
        CheckPlayerAttacking.setDecision(d_isPlayerAttacking);
        CheckPlayerAttacking.setLeft(Attack);
        CheckPlayerAttacking.setRight(Block);

        root.setDecision(d_inAttackRange);
        root.setLeft(CheckPlayerAttacking);
        root.setRight(ChasePlayer);
    }

}
