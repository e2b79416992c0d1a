using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Loads sceneName whenever F is pressed, with no trigger or range check.
/// </summary>
public class ShopMenu : MonoBehaviour {

    public string sceneName;
    // Update is called once per frame
    void Update () {
		if(Input.GetKeyDown("f"))
        {
            SceneManager.LoadScene(sceneName);
        }
	}
}
