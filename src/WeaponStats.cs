/*
 * Data asset for one weapon: shop text, sprite, attack cooldown and damage range.
 */
using UnityEngine;
[System.Serializable]
public class WeaponStats : ScriptableObject
{

    public string weaponName;
    public int  cost;
    public string weaponDescription;
    public Sprite image;
    public float attackSpeed;
    public int damageMin;
    public int damageMax;


}
