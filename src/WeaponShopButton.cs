/*
 * Fills a shop button's name, description and cost labels from one entry of an
 * ArenaCombatControl's weapons array at Start. On click, it selects that entry by index as the
 * current weapon.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponShopButton : MonoBehaviour {
    public ArenaCombatControl characterLook;
    public int weaponNumber;
    public Text wepName;
    public Text description;
    public Text cost;


    // Use this for initialization
    void Start () {
        setButton();
	}
	
	// Update is called once per frame
	void Update () {

    }

    void setButton()
    {
        wepName.text = characterLook.weapons[weaponNumber].weaponName;
        description.text = characterLook.weapons[weaponNumber].weaponDescription;
        cost.text = characterLook.weapons[weaponNumber].cost.ToString();
    }

    public void OnClick()
    {
        characterLook.currentWeapon = weaponNumber;

    }


}
