// The example does the engine's part for the scripts of src/: it builds each scene's objects with the
// fields a scene would hold (art is blank Sprites that carry a name), runs the frames and takes typed
// input. README.md lists the lines it reads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Runs the scripts without an engine, driven by text lines. Main loads a first scene and hands
/// each console line to Run, which turns it into one of several actions: contact messages, a click,
/// a menu item, a load, a printout of one object, or some frames with keys held. Whatever fails is
/// printed as a message and the run goes on. Load destroys every live object, calls the scene's
/// builder, then sends Awake, then OnLevelWasLoaded when a script asked for the load, then Start.
/// Frame sends Update to every object and Stay for each recorded contact, then does any requested
/// load. The builders from Make down create and wire each scene's objects.
/// </summary>
public static class Example
{
    /// <summary>
    /// Only these words may follow the optional frame count on a frame line; Run rejects a line
    /// holding any other word.
    /// </summary>
    static readonly string[] keyNames = { "a", "d", "w", "s", "left", "right", "up", "down", "space", "e", "f" };
    /// <summary>
    /// Load accepts only these names, including any name a script passes to SceneManager.LoadScene.
    /// </summary>
    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
    {
        ["mainScene1"] = Town, ["Church"] = Church, ["Blacksmith"] = Blacksmith, ["Arena"] = Arena,
    };
    /// <summary>
    /// Pairs now touching: "enter" adds one and "exit" removes it whichever way round it is named.
    /// Frame drops pairs with a destroyed side and Load empties the list. Entering a pair twice
    /// stores it twice, and one exit removes both.
    /// </summary>
    static readonly List<(GameObject a, GameObject b)> contacts = new List<(GameObject, GameObject)>();
    /// <summary>
    /// Name of the scene built last.
    /// </summary>
    public static string scene;

    public static void Main(string[] args)
    {
        // The first argument, if given, names the starting scene.
        Run("load " + (args.Length > 0 ? args[0] : "mainScene1"));
        // ReadLine gives null at the end of input, which ends the run.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Run(line);
        }
    }

    /// <summary>Carries out one line of input; what it cannot carry out is said on one line.</summary>
    public static void Run(string line)
    {
        // Empty entries are dropped so repeated spaces make no words; a blank line gives no words
        // and lands in the default case as one frame with no key held.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Everything after the first word, with its inner spaces kept, so "show Main Camera" looks
        // up "Main Camera".
        string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
        try
        {
            // Each command needs its word count; with any other count the line falls to the
            // default case, whose key check rejects it, so "load" alone prints "cannot read:
            // load".
            switch (words.FirstOrDefault())
            {
                case "enter" when words.Length == 3:
                    // Both names are looked up before any message is sent, so a missing one sends
                    // nothing.
                    GameObject a = Find(words[1]), b = Find(words[2]);
                    Touch(a, b, "Enter");
                    contacts.Add((a, b));
                    break;
                case "exit" when words.Length == 3:
                    a = Find(words[1]);
                    b = Find(words[2]);
                    // A pair entered as "enter A B" can be ended by "exit B A"; zero removed means
                    // the two were never entered.
                    if (contacts.RemoveAll(c => (c.a == a && c.b == b) || (c.a == b && c.b == a)) == 0)
                    {
                        throw new ArgumentException($"{a.name} and {b.name} are not touching");
                    }
                    Touch(a, b, "Exit");
                    break;
                // A fourth word is parsed as a float and handed to the method as its one argument;
                // text that is not a number throws and is printed by the catch below.
                case "click" when words.Length == 3 || words.Length == 4:
                    GameObject button = Find(words[1]);
                    // GetMethod with only a name finds public methods alone, so a click can name
                    // only a public method, though SendMessage would reach private ones too.
                    if (!button.GetComponents<MonoBehaviour>().Any(s => s.GetType().GetMethod(words[2]) != null))
                    {
                        throw new ArgumentException($"{words[1]} has no public {words[2]}");
                    }
                    Send(button, words[2], words.Length == 4 ? float.Parse(words[3]) : null);
                    break;
                case "menu" when words.Length > 1:
                    // Looks through every type in the assembly holding CreateWeapon for a method
                    // whose MenuItem path equals the rest of the line exactly; the first match is
                    // used.
                    MethodInfo item = typeof(CreateWeapon).Assembly.GetTypes().SelectMany(t => t.GetMethods())
                        .FirstOrDefault(m => m.GetCustomAttribute<MenuItem>()?.menuItem == rest)
                        ?? throw new ArgumentException("no menu item " + rest);
                    // Called as static with no arguments; DoNotWrapExceptions lets the script's
                    // own exception reach the catch, so its message is printed rather than a
                    // TargetInvocationException's.
                    item.Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null);
                    Console.WriteLine("selected " + Format(Selection.activeObject));
                    break;
                case "load" when words.Length == 2:
                    Load(words[1]);
                    break;
                case "show" when words.Length > 1:
                    Show(Find(rest));
                    break;
                default:
                    // A leading number is a frame count: "50 space" runs 50 frames holding space,
                    // "10" runs ten with nothing held, "0" runs none. The same keys stay held
                    // through all counted frames, so a key reads as pressed down only on the first
                    // of them.
                    bool counted = int.TryParse(words.FirstOrDefault(), out int frames);
                    string[] keys = words.Skip(counted ? 1 : 0).ToArray();
                    // Without a count TryParse leaves frames at 0, so the sign check only matters
                    // on counted lines.
                    if (keys.Except(keyNames).Any() || frames < 0)
                    {
                        throw new ArgumentException("cannot read: " + line);
                    }
                    for (int i = 0; i < (counted ? frames : 1); i++)
                    {
                        Frame(keys);
                    }
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
        }
    }

    /// <summary>
    /// Builds the scene anew: every object gets Awake, then OnLevelWasLoaded after a LoadScene, then Start
    /// before any frame or click.
    /// </summary>
    public static void Load(string name, bool fromLoadScene = false)
    {
        // An unknown name throws before anything is destroyed, so the current scene stays.
        if (!scenes.TryGetValue(name, out Action build))
        {
            throw new ArgumentException("no scene " + name);
        }
        // A copy is walked because Destroy removes each object from GameObject.all.
        GameObject.all.ToList().ForEach(Object.Destroy);
        // Pairs from the old scene would point at destroyed objects.
        contacts.Clear();
        scene = name;
        build();
        Console.WriteLine("scene " + name);
        // The snapshot is taken after build, so objects made later during Awake or Start get none
        // of this load's messages.
        List<GameObject> objects = GameObject.all.ToList();
        // Each phase reaches every object, in creation order, before the next phase begins, so any
        // Start can rely on what every Awake set.
        objects.ForEach(o => Send(o, "Awake"));
        if (fromLoadScene)
        {
            objects.ForEach(o => Send(o, "OnLevelWasLoaded"));
        }
        objects.ForEach(o => Send(o, "Start"));
    }

    /// <summary>One frame of 0.02 s with these keys held: Update, the contacts, then the load asked for.</summary>
    public static void Frame(params string[] keys)
    {
        // SetKeys also keeps the previous frame's keys, which the key-down and key-up checks
        // compare against.
        Input.SetKeys(keys);
        // A copy, because an Update may destroy or create objects; an object created now first
        // gets Update next frame.
        GameObject.all.ToList().ForEach(o => Send(o, "Update"));
        // A destroyed side converts to false, so its pairs stop getting Stay.
        contacts.RemoveAll(c => !c.a || !c.b);
        contacts.ToList().ForEach(c => Touch(c.a, c.b, "Stay"));
        // The request is taken and cleared before loading, so a LoadScene called during the new
        // scene's Awake or Start waits for the next frame. With several requests in one frame, the
        // last one wins.
        string next = SceneManager.requested;
        SceneManager.requested = null;
        if (next != null)
        {
            // Loads that scripts ask for also send OnLevelWasLoaded; a "load" line does not.
            Load(next, true);
        }
    }

    /// <summary>
    /// Gives the first object of that name in creation order.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object " + name);

    /// <summary>Trigger messages when either collider is a trigger, collision messages when neither is.</summary>
    static void Touch(GameObject a, GameObject b, string phase)
    {
        Collider2D colliderA = a.GetComponent<Collider2D>(), colliderB = b.GetComponent<Collider2D>();
        if (!colliderA || !colliderB)
        {
            // Names the first object lacking a collider: a if it has none, else b.
            throw new ArgumentException((colliderA ? b : a).name + " has no Collider2D");
        }
        // One trigger side is enough to make both messages trigger messages.
        bool trigger = colliderA.isTrigger || colliderB.isTrigger;
        // Each side hears about the other; Distinct leaves a single pass when an object is paired
        // with itself.
        foreach ((GameObject self, GameObject other) in new[] { (a, b), (b, a) }.Distinct())
        {
            // Take "enter Player Enemy", where Enemy's collider is a trigger. It sends
            // OnTriggerEnter2D to Player with Enemy's collider, and to Enemy with Player's.
            Send(self, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D",
                trigger ? other.GetComponent<Collider2D>() : new Collision2D { gameObject = other });
        }
    }

    /// <summary>A script's exception is printed, as the engine's console would, and the run goes on.</summary>
    static void Send(GameObject target, string message, object value = null)
    {
        try
        {
            target.SendMessage(message, value);
        }
        catch (Exception e)
        {
            // Prints the exception's type, the object and the message, as in
            // "NullReferenceException in Player.Update: " followed by the text.
            Console.WriteLine($"{e.GetType().Name} in {target.name}.{message}: {e.Message}");
        }
    }

    static void Show(GameObject target)
    {
        Transform t = target.transform;
        Console.WriteLine($"{target.name} ({target.tag}): position {t.position}, rotation {t.rotation.eulerAngles}, scale {t.localScale}");
        // Skip(1) leaves out the Transform, which the GameObject constructor adds first and the
        // heading line already shows.
        foreach (Component c in target.GetComponents<Component>().Skip(1))
        {
            // Scripts reach the last arm, which lists their public fields through Format; private
            // serialized fields are not shown.
            Console.WriteLine("  " + c.GetType().Name + ": " + c switch
            {
                Text text => Format(text),
                Image image => "fill " + image.fillAmount,
                Rigidbody2D body => "velocity " + body.velocity,
                Animator animator => string.Join(", ", animator.parameters.Select(p => p.Key + " " + p.Value)),
                SpriteRenderer renderer => $"sprite {Format(renderer.sprite)}, colour {renderer.color}",
                Camera camera => "size " + camera.orthographicSize,
                Collider2D collider => collider.isTrigger ? "trigger" : "solid",
                _ => string.Join(", ", c.GetType().GetFields().Select(f => f.Name + " " + Format(f.GetValue(c)))),
            });
        }
    }

    /// <summary>
    /// Text comes before Object because a Text is also an Object. Destroyed objects convert to
    /// false and print "null". Arrays are formatted element by element, so a weapons array prints
    /// "[Dagger, Sword, Axe]".
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        Text text => $"{text.name} \"{text.text}\"",
        Object o => o ? o.name : "null",
        Array array => "[" + string.Join(", ", array.Cast<object>().Select(Format)) + "]",
        _ => value.ToString(),
    };

    /// <summary>
    /// z is always 0.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0)
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }

    /// <summary>
    /// An object with the given name, carrying only a Text.
    /// </summary>
    static Text Label(string name) => Make(name).AddComponent<Text>();

    /// <summary>Sets a [SerializeField] private field, as a scene's saved values would.</summary>
    static void Serialized(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    static void Town()
    {
        GameObject player = Make("Player", "Player", 0, -2);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<Collider2D>();
        // Town speed is 3, while the fighter of Blacksmith and Arena gets 5.
        Serialized(player.AddComponent<PlayerMovement>(), "speed", 3f);
        PlayerHealth health = player.AddComponent<PlayerHealth>();
        FollowingCamera(player);
        Text doorText = Label("DoorText");
        string[] doors = { "Church", "Blacksmith", "Arena" };
        // One spawn point per door, one unit below it: x = -6, 0 and 6 for Church, Blacksmith and
        // Arena, in the same order as the doors.
        Transform[] spawnPoints = doors.Select((d, i) => Make(d + "Spawn", x: 6 * i - 6, y: 1).transform).ToArray();
        for (int i = 0; i < doors.Length; i++)
        {
            // Each door is named and tagged after its scene.
            GameObject door = Make(doors[i], doors[i], 6 * i - 6, 2);
            door.AddComponent<Collider2D>().isTrigger = true;
            EnterDoor enter = door.AddComponent<EnterDoor>();
            enter.sceneName = doors[i];
            enter.player = player;
            enter.doorText = doorText;
            // Every door holds all three spawn points.
            enter.spawnPoint = spawnPoints;
            // ??= keeps the first door, Church, as PlayerHealth's spawn.
            health.spawn ??= enter;
        }
        // The town's enemy gets EnemyHealth; the arena's gets Collisions instead.
        Enemy().AddComponent<EnemyHealth>();
    }

    static void Church()
    {
        GameObject display = Make("CharacterDisplay");
        display.AddComponent<setAppearance>();
        foreach (string part in new[] { "face", "body", "head", "arm", "forearm", "legR", "legL" })
        {
            // Each part gets its own SpriteRenderer and becomes a child of CharacterDisplay.
            Make(part).AddComponent<SpriteRenderer>().transform.parent = display.transform;
        }
        GameObject creator = Make("Creator");
        ChooseCharLook look = creator.AddComponent<ChooseCharLook>();
        // Three blank sprites per part; the leg options are named legs0 to legs2, though the
        // renderers are legR and legL.
        look.headOptions = Sprites("head");
        look.faceOptions = Sprites("face");
        look.legOptions = Sprites("legs");
        ChooseCharStats stats = creator.AddComponent<ChooseCharStats>();
        stats.vitText = Label("VitalityText");
        stats.strText = Label("StrengthText");
        stats.defText = Label("DefenseText");
        stats.agiText = Label("AgilityText");
        stats.lucText = Label("LuckText");
        stats.unalocText = Label("UnallocatedText");
        // ShopMenu's target is the town.
        Exit();
    }

    static void Blacksmith()
    {
        WeaponStats[] weapons = Weapons();
        // The buttons get the fighter's ArenaCombatControl, so a click sets its weapon.
        ArenaCombatControl control = Fighter(weapons).GetComponent<ArenaCombatControl>();
        for (int i = 0; i < weapons.Length; i++)
        {
            // Button i shows weapons[i]; its labels are named Button0Name, Button0Description,
            // Button0Cost and so on.
            WeaponShopButton button = Make("Button" + i).AddComponent<WeaponShopButton>();
            button.characterLook = control;
            button.weaponNumber = i;
            button.wepName = Label(button.name + "Name");
            button.description = Label(button.name + "Description");
            button.cost = Label(button.name + "Cost");
        }
        GameObject display = Make("WeaponDisplay");
        display.AddComponent<SpriteRenderer>();
        // The display starts on the first weapon, the Dagger.
        display.AddComponent<CurrentWeapon>().currentWeapon = weapons[0];
        Exit();
    }

    static void Arena()
    {
        WeaponStats[] weapons = Weapons();
        GameObject player = Fighter(weapons);
        // Fighter adds no collider; the arena adds one so contacts with Ground and Enemy can be
        // entered.
        player.AddComponent<Collider2D>();
        // Player and enemy share one weapons array.
        HealthBar(player, weapons);
        // Ground is tagged lower-case "ground".
        Make("Ground", "ground", 0, -3).AddComponent<Collider2D>();
        HealthBar(Enemy(), weapons);
        FollowingCamera(player);
    }

    /// <summary>
    /// The sprites are named part0, part1 and part2 after the given part.
    /// </summary>
    static Sprite[] Sprites(string part) => Enumerable.Range(0, 3).Select(i => new Sprite { name = part + i }).ToArray();

    static void Exit() => Make("Exit").AddComponent<ShopMenu>().sceneName = "mainScene1";

    static void FollowingCamera(GameObject target)
    {
        // Named "Main Camera", the name that tests and lines look up.
        GameObject camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraMovement>().follow = target.transform;
    }

    static GameObject Enemy()
    {
        GameObject enemy = Make("Enemy", "Enemy", 4, -2);
        // A trigger collider, so every contact with the enemy is a trigger contact.
        enemy.AddComponent<Collider2D>().isTrigger = true;
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<EnemyAI>();
        return enemy;
    }

    static GameObject Fighter(WeaponStats[] weapons)
    {
        GameObject player = Make("Player", "Player", 0, -2);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        ArenaCombatControl control = player.AddComponent<ArenaCombatControl>();
        Serialized(control, "speed", 5f);
        control.weapons = weapons;
        return player;
    }

    static void HealthBar(GameObject owner, WeaponStats[] weapons)
    {
        Collisions health = owner.AddComponent<Collisions>();
        health.weapons = weapons;
        // Bar and text are named after the owner, such as PlayerBar and PlayerBarText.
        health.healthBar = Make(owner.name + "Bar").AddComponent<Image>();
        health.healthBarText = Label(owner.name + "BarText");
    }

    /// <summary>
    /// Each call makes new instances, so a scene never shares weapons with an earlier load.
    /// </summary>
    static WeaponStats[] Weapons() => new[]
    {
        Weapon("Dagger", 50, "Quick and light.", 0.5f, 1, 3),
        Weapon("Sword", 120, "A balanced blade.", 1f, 2, 5),
        Weapon("Axe", 200, "Slow, but it bites deep.", 1.5f, 3, 7),
    };

    static WeaponStats Weapon(string name, int cost, string description, float attackSpeed, int damageMin, int damageMax)
    {
        WeaponStats weapon = ScriptableObject.CreateInstance<WeaponStats>();
        // The object's name and weaponName are the same, and its image is a blank sprite of that
        // name.
        weapon.name = weapon.weaponName = name;
        weapon.cost = cost;
        weapon.weaponDescription = description;
        weapon.image = new Sprite { name = name };
        weapon.attackSpeed = attackSpeed;
        weapon.damageMin = damageMin;
        weapon.damageMax = damageMax;
        return weapon;
    }
}
