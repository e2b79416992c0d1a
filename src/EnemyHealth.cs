using UnityEngine;

public class EnemyHealth : MonoBehaviour {

    /// <summary>
    /// Static, so every EnemyHealth shares one value, and EnemyAI reads it without a reference.
    /// </summary>
    public static float health;

    // Use this for initialization
    void Start () {
        // The int overload gives 50 to 499.
        health = Random.Range(50, 500);

    }
	
	// Update is called once per frame
	void Update () {
        if (health <= 0)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Loses 1 per trigger entry with an object tagged Player.
        if (other.gameObject.tag == "Player")
        {
            Debug.Log("hit");
            health -= 1.0f;
        }
    }
}
