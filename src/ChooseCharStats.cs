/*
 * Runs point allocation for five stats on the creation screen. Each stat starts at 5 with a pool
 * of 10. Every inc moves one point from the pool to a stat, and every dec moves one back. Each
 * accepted change rewrites all six labels through updateScore. The sum of the five stats and the
 * pool stays 35.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseCharStats : MonoBehaviour
{
    public Text vitText;
    public Text strText;
    public Text defText;
    public Text agiText;
    public Text lucText;
    public Text unalocText;
    int vitality;
    int strength;
    int defense;
    int agility;
    int luck;
    int unallocated;


    // Use this for initialization
    void Start()
    {
        vitality = 5;
        strength = 5;
        defense = 5;
        agility = 5;
        luck = 5;
        unallocated = 10;
        updateScore();

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Called once from Start and after every accepted change, so the labels always match the
    /// fields.
    /// </summary>
    void updateScore()
    {
        unalocText.text = "Unallocated: " + unallocated;
        vitText.text = "Vitality: " + vitality;
        strText.text = "Strength: " + strength;
        defText.text = "Defense: " + defense;
        agiText.text = "Agility: " + agility;
        lucText.text = "Luck: " + luck;
    }

    //VIT

    public void inc_vit()
    {
        // Blocked once the pool is empty, so no points are created.
        if(unallocated > 0)
        {
            unallocated -= 1;
            vitality += 1;
            updateScore();
        }
    }
    public void inc_str()
    {
        if (unallocated > 0)
        {
            unallocated -= 1;
            strength += 1;
            updateScore();
        }
    }
    public void inc_def()
    {
        if (unallocated > 0)
        {
            unallocated -= 1;
            defense += 1;
            updateScore();
        }
    }
    public void inc_agi()
    {
        if (unallocated > 0)
        {
            unallocated -= 1;
            agility += 1;
            updateScore();
        }
    }
    public void inc_luc()
    {
        if (unallocated > 0)
        {
            unallocated -= 1;
            luck += 1;
            updateScore();
        }
    }
    public void dec_str()
    {
        // A stat never drops below 1; lowering the other four to 1 frees 16 points, so with the
        // pool of 10 one stat can reach 5 + 10 + 16 = 31.
        if(strength > 1)
        {
            strength -= 1;
            unallocated += 1;
            updateScore();
        }
    }
    public void dec_vit()
    {
        if (vitality > 1)
        {
            vitality -= 1;
            unallocated += 1;
            updateScore();
        }
    }
    public void dec_def()
    {
        if (defense > 1)
        {
            defense -= 1;
            unallocated += 1;
            updateScore();
        }
    }
    public void dec_agi()
    {
        if (agility > 1)
        {
            agility -= 1;
            unallocated += 1;
            updateScore();
        }
    }
    public void dec_luc()
    {
        if (luck > 1) {
            luck -= 1;
            unallocated += 1;
            updateScore();
        }
    }

}
