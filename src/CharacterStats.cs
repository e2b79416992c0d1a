using UnityEngine;

/// <summary>
/// Data holder for look choices, hue and the five stats. Start and Update do nothing.
/// </summary>
public class CharacterStats : MonoBehaviour {

    public int head;
    public int face;
    public int body;
    public int legs;
    public float hue;
    public int vitality;
    public int strength;
    public int defense;
    public int agility;
    public int luck;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
