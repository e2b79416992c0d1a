/*
 * Handles a door trigger. It records which spawn point to use after the next scene load, shows an
 * enter prompt while the player is inside, and loads sceneName when F is pressed. The static
 * spawnPointIndex outlives the scene change, and OnLevelWasLoaded in the new scene moves player to
 * that point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EnterDoor : MonoBehaviour {

    public string sceneName;
    public GameObject player;
    public Text doorText;
    public Transform[] spawnPoint;
    public static int spawnPointIndex;


    void OnLevelWasLoaded()
    {
        player.transform.position = spawnPoint[spawnPointIndex].position;
    }

    void OnTriggerEnter2D (Collider2D collider)
    {

        // Tests this door's own tag, not the entering collider's, so any collider entering sets
        // the index: Church 0, Blacksmith 1, Arena 2.
        if (CompareTag("Church"))
        {
            spawnPointIndex = 0;
            Debug.Log("The index is:" + spawnPointIndex);
        }
        else if (CompareTag("Blacksmith"))
        {
            spawnPointIndex = 1;
            Debug.Log("The index is:" + spawnPointIndex);
        }
        else if (CompareTag("Arena"))
        {
            spawnPointIndex = 2;
            Debug.Log("The index is:" + spawnPointIndex);
        }


        if (collider.CompareTag("Player"))
        {
            doorText.text = "Press [F] to Enter";
            if (Input.GetKeyDown("f"))
            {
                SceneManager.LoadScene(sceneName);
            }
        }
    }

    void OnTriggerStay2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            if (Input.GetKeyDown("f")) {
                SceneManager.LoadScene(sceneName);
            }
        }
    }

    void OnTriggerExit2D (Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            doorText.text = string.Empty;
        }
    }
}
