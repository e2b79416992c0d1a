/*
 * Runs the look choices of the character creator by keeping an index into each sprite array and
 * three color channels, then pushing them to the setAppearance on the object named
 * CharacterDisplay. Each next button steps one index with wraparound and calls updateLooks, which
 * stores all three sprites and then calls refresh. Each color setter resends all three channels
 * through addColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseCharLook : MonoBehaviour {

    public Sprite[] headOptions;
    public Sprite[] faceOptions;
    public Sprite[] legOptions;

    public float red;
    public float green;
    public float blue;

    int curHead;
    int curFace;
    int curLegs;

    setAppearance playerLooks;


    // Use this for initialization
    void Start () {
        playerLooks = GameObject.Find("CharacterDisplay").GetComponent<setAppearance>();
        curHead = 0;
        curFace = 0;
        curLegs = 0;
        // These defaults are not sent to addColor here; the tint only changes once a color setter
        // runs.
        red = 128f;
        green = 128f;
        blue = 128f;
        updateLooks();
        
    }

    public void updateLooks()
    {
        playerLooks.setFace(faceOptions[curFace]);
        playerLooks.setHead(headOptions[curHead]);
        playerLooks.setLegs(legOptions[curLegs]);
        playerLooks.refresh();
    }

    public void nextFace()
    {
        // Wraps to the first option: with three faces, index 2 goes back to 0.
        if (curFace >= faceOptions.Length - 1)
        {
            curFace = 0;
        }
        else
        {
            curFace++;
        }
        updateLooks();
    }
    public void nextHead()
    {
        if (curHead >= headOptions.Length - 1)
        {
            curHead = 0;
        }
        else
        {
            curHead++;
        }
        updateLooks();
    }

    public void nextLegs()
    {
        if (curLegs >= legOptions.Length - 1)
        {
            curLegs = 0;
        }
        else
        {
            curLegs++;
        }
        updateLooks();
    }

    public void setRed(float newValue)
    {
        red = newValue;
        playerLooks.addColor(red, green, blue);
    }

    public void setGreen(float newValue)
    {
        green = newValue;
        playerLooks.addColor(red, green, blue);
    }

    public void setBlue(float newValue)
    {
        blue = newValue;
        playerLooks.addColor(red, green, blue);
    }


}
