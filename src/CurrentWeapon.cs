/*
 * Shows the assigned weapon's sprite on this object's SpriteRenderer and reapplies it every frame,
 * so a swapped WeaponStats appears at once; a missing image logs a message and leaves the old
 * sprite.
 */
using UnityEngine;


public class CurrentWeapon : MonoBehaviour {

    public WeaponStats currentWeapon;

    SpriteRenderer spriteRenderer;

	// Use this for initialization
	void Start () {
        spriteRenderer = GetComponent<SpriteRenderer>();
        updateWeapon();

    }
	
	// Update is called once per frame
	void Update () {
        updateWeapon();
    }

    void updateWeapon()
    {
        if(currentWeapon.image == null)
        {
            Debug.Log("A weapon image was not set properly! (it's NULL)");
        }
        else
        {
            spriteRenderer.sprite = currentWeapon.image;
        }
        
    }
}
