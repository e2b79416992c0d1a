/*
 * Tracks hit points for a fighter. It loses a random weapon damage on each trigger entry and shows
 * the result every frame on a fill image and a text label. At zero it reloads mainScene1 for the
 * player, and otherwise removes this component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Collisions : MonoBehaviour {

    public float playerMaxHealth;
    public float playerCurrentHealth = 10f;
    public WeaponStats[] weapons;
    public int currentWeapon;
    public Image healthBar;
    public Text healthBarText;

	// Use this for initialization
	void Start () {
        // Max health is copied from the starting current value, 10 unless the inspector sets
        // another.
        playerMaxHealth = playerCurrentHealth;
        healthBarText.text = ((int)playerCurrentHealth).ToString() + "/" + playerMaxHealth;
    }
	
	// Update is called once per frame
	void Update () {

        if (playerCurrentHealth <= 0)
        {
            Death();
        }

        healthBar.fillAmount = playerCurrentHealth / playerMaxHealth;
        healthBarText.text = ((int)playerCurrentHealth).ToString() + "/" + playerMaxHealth;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(this.tag == "Weapon")
        {
            return;
        }
        // Random.Range with ints excludes the max: damageMin 2 and damageMax 5 give 2, 3 or 4.
        playerCurrentHealth -= Random.Range(weapons[currentWeapon].damageMin, weapons[currentWeapon].damageMax);
    }

    void Death()
    {
        if (this.tag == "Player")
        {
            SceneManager.LoadScene("mainScene1");
        }
        else
        {
            // Destroy(this) removes only this component, not its GameObject.
            Destroy(this);
        }

    }

}
