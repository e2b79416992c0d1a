/*
 * Checks each script's behaviour by building the example's scenes and feeding them the same text
 * lines a user would type. The tests then read components, texts, static fields or the captured
 * console output. Play starts a scene from a clean key state, and Run captures what the lines
 * print, so asserts can look for messages such as a scene name. Objects, held keys, scene requests
 * and script statics are static state shared by every test, which is why the assembly turns off
 * parallel test runs. A test needing a fresh scene must call Play, since Run alone continues the
 * loaded one.
 */
using System;
using System.IO;
using System.Linq;
using UnityEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job the scripts offer, then the rules they rest on, driven through the example's scenes and input lines.</summary>
public class JobTests
{
    /// <summary>Loads the scene with no key held, runs the lines and returns what they printed.</summary>
    static string Play(string scene, params string[] lines)
    {
        // Held keys survive from whatever ran before; emptying them makes the first frame's keys
        // count as newly pressed, so GetKeyDown sees them.
        Input.SetKeys(new string[0]);
        Example.Load(scene);
        return Run(lines);
    }

    static string Run(params string[] lines)
    {
        // Example.Run prints results and caught errors to Console.Out, so the writer is swapped
        // for the run and restored afterwards; a failing line shows up in the returned text rather
        // than failing the test.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        Array.ForEach(lines, Example.Run);
        Console.SetOut(console);
        return log.ToString();
    }

    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static string Text(string name) => Get<Text>(name).text;
    static string Sprite(string name) => Get<SpriteRenderer>(name).sprite.name;
    /// <summary>
    /// Animator values come back boxed, so expected values must have the same type: 2f, not 2, for
    /// a float parameter.
    /// </summary>
    static object Parameter(string name, string parameter) => Get<Animator>(name).parameters[parameter];
    static Vector2 Velocity(string name) => Get<Rigidbody2D>(name).velocity;
    static Transform Place(string name) => GameObject.Find(name).transform;

    [Fact]
    public void CharacterLookChangesPartsAndTintsAllButTheFace()
    {
        // Each next moves one option on from index 0, so head, face and both leg renderers show
        // option 1. The three colour clicks tint every part but the face, which stays white.
        Play("Church", "click Creator nextHead", "click Creator nextFace", "click Creator nextLegs",
            "click Creator setRed 0.5", "click Creator setGreen 0.25", "click Creator setBlue 1");
        Assert.Equal(new[] { "head1", "face1", "legs1", "legs1" }, new[] { "head", "face", "legR", "legL" }.Select(Sprite));
        foreach (string part in new[] { "head", "body", "arm", "forearm", "legR", "legL" })
        {
            Assert.Equal(new Color(0.5f, 0.25f, 1, 1), Get<SpriteRenderer>(part).color);
        }
        Assert.Equal(new Color(1, 1, 1, 1), Get<SpriteRenderer>("face").color);
    }

    [Fact]
    public void LookOptionsWrapPastTheLast()
    {
        // Three steps through three options go 0, 1, 2 and back to 0.
        Play("Church", Enumerable.Repeat(new[] { "click Creator nextHead", "click Creator nextFace", "click Creator nextLegs" }, 3)
            .SelectMany(l => l).ToArray());
        Assert.Equal(new[] { "head0", "face0", "legs0" }, new[] { "head", "face", "legR" }.Select(Sprite));
    }

    [Fact]
    public void CharacterStatsMovePointsAndTheTextsFollow()
    {
        // Stats start at 5 with 10 free points: three increases and two decreases leave 10 - 3 + 2
        // = 9 free.
        Play("Church", "click Creator inc_str", "click Creator inc_def", "click Creator dec_vit", "click Creator dec_agi",
            "click Creator inc_luc");
        Assert.Equal(new[] { "Vitality: 4", "Strength: 6", "Defense: 6", "Agility: 4", "Luck: 6", "Unallocated: 9" },
            new[] { "Vitality", "Strength", "Defense", "Agility", "Luck", "Unallocated" }.Select(s => Text(s + "Text")));
    }

    [Fact]
    public void StatsStayAtOneAndFreePointsAtZero()
    {
        // Luck stops at 1 after four decreases, so only four points come back: 10 + 4 = 14 free.
        // Vitality then takes 14 of its twenty clicks, reaching 5 + 14 = 19, and the rest do
        // nothing.
        Play("Church", Enumerable.Repeat("click Creator dec_luc", 6).ToArray());
        Assert.Equal("Luck: 1", Text("LuckText"));
        Assert.Equal("Unallocated: 14", Text("UnallocatedText"));
        Run(Enumerable.Repeat("click Creator inc_vit", 20).ToArray());
        Assert.Equal("Vitality: 19", Text("VitalityText"));
        Assert.Equal("Unallocated: 0", Text("UnallocatedText"));
    }

    [Fact]
    public void TownWalkingMovesFlipsAttacksBlocksAndUntilts()
    {
        // With the town's speed of 3, left and up give velocity (-3, 3), and moving left flips the
        // scale's x to -1.
        Play("mainScene1", "a w");
        Assert.Equal(new Vector2(-3, 3), Velocity("Player"));
        Assert.Equal(2f, Parameter("Player", "speed"));
        Assert.Equal(-1, Place("Player").localScale.x);
        Run("space");
        Assert.Equal(true, Parameter("Player", "attack"));
        // A second press one frame later comes inside the attack cooldown and is ignored; after 50
        // frames, one second at 0.02 s each, a press is accepted again.
        Run("", "space");
        Assert.Equal(false, Parameter("Player", "attack"));
        Run("50", "space");
        Assert.Equal(true, Parameter("Player", "attack"));
        // Holding e while walking stops the player and blocks; releasing it ends the block and
        // walking resumes.
        Run("d e");
        Assert.Equal(new Vector2(0, 0), Velocity("Player"));
        Assert.Equal(true, Parameter("Player", "block"));
        Run("d", "d");
        Assert.Equal(false, Parameter("Player", "block"));
        Assert.Equal(new Vector2(3, 0), Velocity("Player"));
        // A tilt of 120 degrees is undone in one frame; the angle is compared to three decimal
        // places because the Euler round trip is not exact.
        Place("Player").rotation = Quaternion.Euler(0, 0, 120);
        Run("");
        Assert.Equal(0, Place("Player").rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void CameraFollowsATenthOfTheWay()
    {
        Play("mainScene1", "");
        // Positions are compared as text, which rounds to two decimals, rather than as floats.
        Assert.Equal(5.4f, Get<Camera>("Main Camera").orthographicSize, 3);
        Assert.Equal(new Vector3(0, -0.19f, -1).ToString(), Place("Main Camera").position.ToString());
    }

    [Fact]
    public void DoorPromptsLoadsItsSceneAndSpawnsThePlayerInFrontOfIt()
    {
        // Standing in the doorway shows the prompt and leaving clears it. Pressing f while in
        // contact loads the door's scene, and the shop's f returns to town with the player at that
        // door's spawn point.
        Play("mainScene1", "enter Player Blacksmith");
        Assert.Equal("Press [F] to Enter", Text("DoorText"));
        Run("exit Player Blacksmith");
        Assert.Equal("", Text("DoorText"));
        Assert.Contains("scene Blacksmith", Run("enter Player Blacksmith", "f"));
        Run("", "f");
        Assert.Equal("mainScene1", Example.scene);
        Assert.Equal(Place("BlacksmithSpawn").position, Place("Player").position);
    }

    [Fact]
    public void DoorTagPicksTheSpawnIndex()
    {
        // The door's tag picks the spawn index: Arena gives 2 and Church 0; the untagged
        // Blacksmith door also ends at 0.
        Play("mainScene1", "enter Player Arena");
        Assert.Equal(2, EnterDoor.spawnPointIndex);
        Run("enter Player Church");
        Assert.Equal(0, EnterDoor.spawnPointIndex);
        GameObject.Find("Blacksmith").tag = "Untagged";
        Run("enter Player Blacksmith");
        Assert.Equal(0, EnterDoor.spawnPointIndex);
    }

    [Fact]
    public void LeavingAShopLoadsTheTown()
    {
        Play("Church", "f");
        Assert.Equal("mainScene1", Example.scene);
    }

    [Fact]
    public void WeaponShopButtonsShowTheirWeaponAndSelectIt()
    {
        // Each button fills its labels from the weapon at its own index, here Button1 with the
        // Sword; clicking Button2 makes weapon 2 the player's current one.
        Play("Blacksmith", "click Button2 OnClick");
        Assert.Equal(new[] { "Sword", "A balanced blade.", "120" }, new[] { "Name", "Description", "Cost" }.Select(t => Text("Button1" + t)));
        Assert.Equal(2, Get<ArenaCombatControl>("Player").currentWeapon);
    }

    [Fact]
    public void WeaponOnShowIsItsImageAndAMissingOneIsLogged()
    {
        Play("Blacksmith", "");
        Assert.Equal("Dagger", Sprite("WeaponDisplay"));
        // With the image cleared, the display logs the error and keeps showing the last sprite.
        Get<CurrentWeapon>("WeaponDisplay").currentWeapon.image = null;
        Assert.Contains("A weapon image was not set properly!", Run(""));
        Assert.Equal("Dagger", Sprite("WeaponDisplay"));
    }

    [Fact]
    public void ArenaFighterRunsJumpsAttacksBlocksAndUntilts()
    {
        // Touching Ground allows a jump: the arena speed of 5 and the jump give velocity (5, 6),
        // and the vertical part stays while running left.
        Play("Arena", "enter Player Ground", "w d");
        Assert.Equal(new Vector2(5, 6), Velocity("Player"));
        Run("a space");
        Assert.Equal(new Vector2(-5, 6), Velocity("Player"));
        Assert.Equal(-1, Place("Player").localScale.x);
        Assert.Equal(true, Parameter("Player", "attack"));
        Run("a e");
        Assert.Equal(new Vector2(0, 0), Velocity("Player"));
        Assert.Equal(true, Parameter("Player", "block"));
        // Moved and tilted, the fighter is straightened within the two frames of walking.
        Place("Player").position = new Vector3(8, 0, 0);
        Place("Player").rotation = Quaternion.Euler(0, 0, 30);
        Run("a", "a");
        Assert.Equal(false, Parameter("Player", "block"));
        Assert.Equal(new Vector2(-5, 0), Velocity("Player"));
        Assert.Equal(0, Place("Player").rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void AttackWaitsForTheCooldownAndJumpNeedsALanding()
    {
        // The second press comes inside the cooldown, and after 48 empty frames a press is
        // accepted. Up does nothing until the player has touched Ground.
        Play("Arena", "space", "", "space");
        Assert.Equal(false, Parameter("Player", "attack"));
        Run("48", "space");
        Assert.Equal(true, Parameter("Player", "attack"));
        Run("w");
        Assert.Equal(0, Velocity("Player").y);
        Run("enter Player Ground", "", "w", "", "w");
        Assert.Equal(6, Velocity("Player").y);
    }

    [Fact]
    public void TriggerEntryTakesTheWeaponsDamageAndTheBarFollows()
    {
        // Health starts at 10. The allowed 8 or 9 matches the Dagger's damage of 1 or 2, and the
        // bar's fill and text track the same value.
        Play("Arena", "enter Player Enemy", "");
        float health = Get<Collisions>("Player").playerCurrentHealth;
        Assert.InRange(health, 8, 9);
        Assert.Equal(health / 10, Get<Image>("PlayerBar").fillAmount);
        Assert.Equal(health + "/10", Text("PlayerBarText"));
        Assert.InRange(Get<Collisions>("Enemy").playerCurrentHealth, 8, 9);
    }

    [Fact]
    public void CollisionsDamageRangeWeaponTagAndDeath()
    {
        Play("Arena");
        Collisions player = Get<Collisions>("Player");
        // Weapon 2 is the Axe, so each contact takes 100 down to between 94 and 97; the enemy's
        // own health stays at 10 throughout.
        player.currentWeapon = 2;
        GameObject.Find("Enemy").tag = "Weapon";
        for (int i = 0; i < 20; i++)
        {
            player.playerCurrentHealth = 100;
            Run("enter Player Enemy", "exit Player Enemy");
            Assert.InRange(player.playerCurrentHealth, 94, 97);
        }
        Assert.Equal(10, Get<Collisions>("Enemy").playerCurrentHealth);
        // At zero the enemy loses only its Collisions script, not its object, while the player's
        // death loads the town.
        Get<Collisions>("Enemy").playerCurrentHealth = 0;
        Run("");
        Assert.Null(Get<Collisions>("Enemy"));
        Assert.NotNull(GameObject.Find("Enemy"));
        player.playerCurrentHealth = 0;
        Assert.Contains("scene mainScene1", Run(""));
    }

    [Fact]
    public void EnemyWalksToThePlayerThenAttacksOrBlocks()
    {
        Play("mainScene1", "");
        // One frame moves the enemy 0.02 towards the player, one unit per second at 0.02 s a
        // frame, and turns it 180 degrees about y. Within reach it stops and attacks.
        Assert.Equal(new Vector3(3.98f, -2, 0).ToString(), Place("Enemy").position.ToString());
        Assert.Equal(180, Place("Enemy").rotation.eulerAngles.y, 3);
        Place("Enemy").position = new Vector3(1, -2, 0);
        Run("");
        Assert.Equal(true, Parameter("Enemy", "attack"));
        Assert.Equal(0f, Parameter("Enemy", "speed"));
        // The loop runs up to 50 rounds of an empty frame and a space press until the enemy
        // blocks; then block must be set and attack cleared.
        for (int i = 0; i < 50 && !(bool)Parameter("Enemy", "block"); i++)
        {
            Run("", "space");
        }
        Assert.Equal(true, Parameter("Enemy", "block"));
        Assert.Equal(false, Parameter("Enemy", "attack"));
    }

    [Fact]
    public void DecisionTreeGoesLeftOnTrueRightOnFalseAndLeavesAct()
    {
        // A true decision runs the left leaf and a false one the right, so two searches append
        // left, then right.
        string ran = "";
        DecisionTree left = new DecisionTree(), right = new DecisionTree(), root = new DecisionTree();
        left.setAction(() => ran += "left");
        right.setAction(() => ran += "right");
        root.setLeft(left);
        root.setRight(right);
        root.setDecision(() => true);
        root.search();
        root.setDecision(() => false);
        root.search();
        Assert.Equal("leftright", ran);
    }

    [Fact]
    public void EnemyHealthStartsRandomLosesOnePerPlayerContactAndDestroysAtZero()
    {
        Play("mainScene1");
        // EnemyHealth.health is static, so it is read from the class; one contact with the player
        // takes exactly 1 off, and zero removes the enemy object.
        Assert.InRange(EnemyHealth.health, 50, 499);
        float health = EnemyHealth.health;
        Run("enter Player Enemy");
        Assert.Equal(health - 1, EnemyHealth.health);
        EnemyHealth.health = 0;
        Run("");
        Assert.Null(GameObject.Find("Enemy"));
    }

    [Fact]
    public void PlayerHealthSendsThePlayerToTheSpawnPointAtZero()
    {
        // After touching the Church door and ten idle frames, the player is still at its start,
        // (0, -2). Ten enemy contacts bring health to 0, and the player appears at ChurchSpawn,
        // the spawn of the first door the town wires to PlayerHealth.
        Play("mainScene1", "enter Player Church", "exit Player Church", "10");
        Assert.Equal(new Vector3(0, -2, 0), Place("Player").position);
        Run(Enumerable.Repeat(new[] { "enter Player Enemy", "exit Player Enemy" }, 10).SelectMany(l => l).Append("").ToArray());
        Assert.Equal(0, PlayerHealth.health);
        Assert.Equal(Place("ChurchSpawn").position, Place("Player").position);
    }

    [Fact]
    public void MenuItemWritesABlankWeaponAssetAndSelectsIt()
    {
        // CreateAsset writes relative to the working folder, so a fresh temporary folder holds the
        // files and the old folder is restored afterwards; the second run finds the first file and
        // gets the name ending in 1.
        string folder = Directory.CreateTempSubdirectory().FullName, before = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(folder);
        Run("menu Assets/Create/New Weapon", "menu Assets/Create/New Weapon");
        Directory.SetCurrentDirectory(before);
        Assert.Contains("type: WeaponStats", File.ReadAllText(Path.Combine(folder, "Assets/NewWeapon.asset")));
        Assert.Contains("type: WeaponStats", File.ReadAllText(Path.Combine(folder, "Assets/NewWeapon 1.asset")));
        Assert.IsType<WeaponStats>(Selection.activeObject);
    }
}
