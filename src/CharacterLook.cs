using UnityEngine;

/// <summary>
/// Holds chosen part indices for head, body and weapon. It has no behaviour.
/// </summary>
public class CharacterLook : MonoBehaviour {

    public int head;
    public int body;
    public int weapon;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
