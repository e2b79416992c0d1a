/*
 * Holds a character's chosen sprites and tint and applies them to named child renderers. The set
 * methods only store sprites, and refresh copies them to face, head and both legs. addColor
 * applies its tint at once to every renderer except face, with alpha 1.
 */
using UnityEngine;

public class setAppearance : MonoBehaviour {



    private Sprite curFace;
    private Sprite curHead;
    private Sprite curLegs;
    private float curRed;
    private float curGreen;
    private float curBlue;




    private SpriteRenderer head;
    private SpriteRenderer face;
    private SpriteRenderer body;
    private SpriteRenderer legR;
    private SpriteRenderer legL;
    private SpriteRenderer arm;
    private SpriteRenderer forearm;

    void Awake()
    {
        // Child lookup by name runs in Awake, before any Start, so the renderers exist when
        // ChooseCharLook.Start calls updateLooks.
        face = transform.FindChild("face").gameObject.GetComponent<SpriteRenderer>();
        body = transform.FindChild("body").gameObject.GetComponent<SpriteRenderer>();
        head = transform.FindChild("head").gameObject.GetComponent<SpriteRenderer>();

        arm = transform.FindChild("arm").gameObject.GetComponent<SpriteRenderer>();
        forearm = transform.FindChild("forearm").gameObject.GetComponent<SpriteRenderer>();

        legR = transform.FindChild("legR").gameObject.GetComponent<SpriteRenderer>();
        legL = transform.FindChild("legL").gameObject.GetComponent<SpriteRenderer>();

    }

    public void refresh()
    {
        face.sprite = curFace;
        head.sprite = curHead;
        // One leg sprite serves both legs; body, arm and forearm keep their sprites.
        legR.sprite = curLegs;
        legL.sprite = curLegs;
    }

    public void addColor(float red, float green, float blue)
    {
        curRed = red;
        curGreen = green;
        curBlue = blue;

        head.color = new Color(red, green, blue, 1);
        body.color = new Color(red, green, blue, 1);
        legR.color = new Color(red, green, blue, 1);
        legL.color = new Color(red, green, blue, 1);
        arm.color = new Color(red, green, blue, 1);
        forearm.color = new Color(red, green, blue, 1);
    }

    public void setFace(Sprite newFace)
    {
        // Stored only; nothing shows until refresh is called.
        curFace = newFace;
    }

    public void setHead(Sprite newHead)
    {
        curHead = newHead;
    }

    public void setLegs(Sprite newLegs)
    {
        curLegs = newLegs;
    }
}
