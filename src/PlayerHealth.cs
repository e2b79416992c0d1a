using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHealth : MonoBehaviour {

    /// <summary>
    /// Static and shared. EnemyAI reads it directly.
    /// </summary>
    public static float health;

    // Use this for initialization
    void Start () {
        // Collisions starts the player at 10 too.
        health = 10;
    }

    // Update is called once per frame
    void Update()
    {
        if (health <= 0)
        {
            // At zero or below, this moves the player to the door spawn point on every frame until
            // health rises.
            OnLevelWasLoaded();
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            Debug.Log("hit");
            health -= 1.0f;
        }
    }
    public EnterDoor spawn;

    void OnLevelWasLoaded()
    {
        spawn.player.transform.position = spawn.spawnPoint[EnterDoor.spawnPointIndex].position;
    }
}
