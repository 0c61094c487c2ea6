using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The two scenes, as the Unity editor would hold them: objects, components, inspector values and
/// the buttons' wiring. Build index 0 is the menu, 1 the run.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Host keeps these in a dictionary keyed by index, so calling Register again, as each
    /// Session.Start does, replaces the builders rather than adding more.
    /// </summary>
    public static void Register()
    {
        Host.Register(0, Menu);
        Host.Register(1, Run);
    }

    /// <summary>
    /// With a parent, position is an offset from it, because the parent is set first and the world
    /// position is then given as parent plus offset. For example, Make("SkiiLeft", (-0.3, 0, 0),
    /// skier) lands 0.3 to the left of the skier and keeps that offset as the skier moves.
    /// </summary>
    static GameObject Make(string name, Vector3 position = new Vector3(), GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = parent == null ? position : parent.transform.position + position;
        return go;
    }

    /// <summary>
    /// A label made inactive stays out of Host.Find, so Session.Screen leaves it off until
    /// something calls SetActive(true) on it.
    /// </summary>
    static Text Label(string name, string text = "", bool active = true)
    {
        var label = Make(name).AddComponent<Text>();
        label.text = text;
        label.gameObject.SetActive(active);
        return label;
    }

    /// <summary>
    /// The caption is a child Text showing the button's own name, which Session.Screen prints
    /// inside the button's brackets instead of as a separate text. Listeners are added in argument
    /// order, and onClick.Invoke runs them in that order.
    /// </summary>
    static Button Press(string name, bool active, params UnityAction[] onClick)
    {
        var button = Make(name).AddComponent<Button>();
        Make(name + "Text", parent: button.gameObject).AddComponent<Text>().text = name;
        foreach (var call in onClick) button.onClick.AddListener(call);
        button.gameObject.SetActive(active);
        return button;
    }

    /// <summary>
    /// Solid colliders are what Session's "hit" can reach and trigger colliders what "pass" can
    /// reach, since it picks targets by isTrigger.
    /// </summary>
    static Collider Collider(GameObject go, float radius, bool trigger = false)
    {
        var collider = go.AddComponent<Collider>();
        collider.radius = radius;
        collider.isTrigger = trigger;
        return collider;
    }

    static void Menu()
    {
        var cam = Make("Main Camera", new Vector3(0, 4.46f, -10));
        cam.AddComponent<Camera>();
        // The loader sits on the camera object rather than on GameManager, and Purchaser is handed
        // that same instance below so that a completed store purchase can refresh it.
        var loader = cam.AddComponent<CharacterLoader>();
        var gameManager = Make("GameManager");
        var services = gameManager.AddComponent<GooglePlayServicesFunction>();
        var mainMenu = gameManager.AddComponent<MainMenu>();
        gameManager.AddComponent<ExitScript>();
        gameManager.AddComponent<Purchaser>().characterLoader = loader;
        var cash = gameManager.AddComponent<Cash>();
        var model = Make("Model");
        // Gravity is off so the menu model stays where it is while MenuRotation turns it.
        model.AddComponent<Rigidbody>().useGravity = false;
        model.AddComponent<MenuRotation>();

        cash.cashText = Label("Cash");
        loader.charName = Label("CharName");
        services.popupText = Label("Popup", active: false);
        services.creditsText = Label("Credits", "Made by the Skiiii team", false);
        services.googleSignInButton = Press("SignIn", true, services.SignIn);
        services.achievementButton = Press("Achievements", false, services.ShowAchievements);
        services.leaderboardButton = Press("Leaderboard", false, services.ShowLeaderBoard);
        services.infoButton = Press("Info", true, services.InfoPressed);
        Press("Rate", true, services.RateNReview);
        Press("Next", true, loader.IncrementPosition);
        Press("Previous", true, loader.DecrementPosition);
        loader.charGameCost = Press("BuyWithCash", false, loader.PurchaseWithInGameCash);
        loader.charCurrencyCost = Press("Pay", false, loader.PurchaseWithCurrency);
        // SavePosition is added before mainMenu.Play, so the chosen character is stored before the
        // run scene is requested.
        loader.playButton = Press("Play", true, loader.SavePosition, mainMenu.Play);
        // A single Animator on the BuyWithCash button is shared by both the loader and the
        // services component.
        loader.purchaseButtonAnim = services.anim = loader.charGameCost.gameObject.AddComponent<Animator>();
        loader.gameManager = gameManager;
        // The list order sets the character numbers: SkiGuyPro is 1 and Robo is 2, which
        // Purchaser.ProcessPurchase relies on when it writes "unlocked1" or "unlocked2".
        loader.avatardetails = new List<CharacterLoader.AvatarDetails> {
            new CharacterLoader.AvatarDetails { name = "SkiGuy", unlocked = 1 },
            new CharacterLoader.AvatarDetails { name = "SkiGuyPro", inGameCost = 100, currencyCost = 1 },
            new CharacterLoader.AvatarDetails { name = "Robo", inGameCost = 300, currencyCost = 2 },
        };
    }

    static GameObject Skier(string name)
    {
        // Host.Prefab keeps this template out of the running scene, so FindWithTag("Player") and
        // Session's commands only ever see copies made from it.
        var skier = Host.Prefab(name);
        skier.tag = "Player";
        skier.AddComponent<Rigidbody>().useGravity = false;
        Collider(skier, 1);
        skier.AddComponent<AudioSource>().clip = new AudioClip("Turn");
        var movement = skier.AddComponent<MovementForce>();
        var trigger = skier.AddComponent<CollisionTrigger>();
        skier.AddComponent<Animator>();
        skier.AddComponent<PlayerAnimController>();
        movement.Speed = 20;
        // Both components get the same ski children. When the skier is copied, Instantiate
        // rewrites every Object field that points into the cloned hierarchy, so a copy's
        // MovementForce and CollisionTrigger point at that copy's own skis.
        movement.SkiiLeft = trigger.SkiiLeft = Make("SkiiLeft", new Vector3(-0.3f, 0, 0), skier);
        movement.SkiiRight = trigger.SkiiRight = Make("SkiiRight", new Vector3(0.3f, 0, 0), skier);
        // Each ski gets its own gravity-free Rigidbody and a FixedJoint.
        foreach (var ski in new[] { movement.SkiiLeft, movement.SkiiRight })
        {
            ski.AddComponent<Rigidbody>().useGravity = false;
            ski.AddComponent<FixedJoint>();
        }
        movement.skidParticle = Make("Skid", parent: skier).AddComponent<ParticleSystem>();
        return skier;
    }

    static GameObject Ragdoll(string name)
    {
        var ragdoll = Host.Prefab(name);
        ragdoll.tag = "RagDoll";
        ragdoll.AddComponent<Rigidbody>();
        return ragdoll;
    }

    /// <summary>
    /// Without a clip, the source is added silent and not played. With one, it starts at once, as
    /// the wind does at volume 0.5.
    /// </summary>
    static AudioSource Sound(GameObject go, string clip = null, float volume = 1)
    {
        var source = go.AddComponent<AudioSource>();
        source.volume = volume;
        if (clip != null)
        {
            source.clip = new AudioClip(clip);
            source.Play();
        }
        return source;
    }

    /// <summary>A tree: the stump to crash into, and a near and a far trigger to pass.</summary>
    static GameObject Tree()
    {
        // The stump is a solid collider of radius 3 that "hit TreeStump" reaches. HighPoint, 5 to
        // the right, and LowPoint, 8 to the left, are radius-1 triggers reached with "pass
        // TreeHighPoint" or "pass TreeLowPoint".
        var tree = Host.Prefab("Tree");
        tree.tag = "TreeStump";
        Collider(tree, 3);
        Collider(Make("HighPoint", new Vector3(5, 0, 0), tree, "TreeHighPoint"), 1, true);
        Collider(Make("LowPoint", new Vector3(-8, 0, 0), tree, "TreeLowPoint"), 1, true);
        return tree;
    }

    /// <summary>A ground piece 100 long: its floor, and the trigger that brings in the next piece.</summary>
    static GameObject Ground(GameObject ground)
    {
        // GroundSpawner's OnTriggerEnter fires on this piece's own object, because Host.Deliver
        // also hands a child trigger's contact to the nearest ancestor with a Rigidbody.
        ground.AddComponent<Rigidbody>().useGravity = false;
        ground.AddComponent<GroundSpawner>();
        // The floor sits at the middle of the 100-long piece. The spawn trigger sits 80 in, so the
        // next piece, placed 100 ahead, appears while the skier is still on this one.
        Collider(Make("Floor", new Vector3(0, 0, 50), ground, "Ground"), 0.5f);
        Collider(Make("SpawnNextGround", new Vector3(0, 0, 80), ground, "SpawnNextGround"), 1, true);
        return ground;
    }

    static void Run()
    {
        var gameManager = Make("GameManager");
        var game = gameManager.AddComponent<GameManagerScript>();
        var music = gameManager.AddComponent<BGMPlayer>();
        var pooler = gameManager.AddComponent<ObjectPooler>();
        gameManager.AddComponent<ExitScript>();
        var gameOver = gameManager.AddComponent<GameOverMenu>();
        var mainMenu = gameManager.AddComponent<MainMenu>();
        // The camera starts at z 84, behind the spawn place at z 100 and just behind the first
        // ground piece at z 90.
        var cam = Make("Main Camera", new Vector3(0, 9, 84));
        game.cam = cam.AddComponent<Camera>();
        cam.AddComponent<CameraController>();

        game.gameManager = gameManager;
        game.spawnPlace = new Vector3(0, 1, 100);
        game.objectToPlace1 = Skier("SkiGuy");
        game.objectToPlace2 = Skier("SkiGuyPro");
        game.objectToPlace3 = Skier("Robo");
        game.ragDoll1 = Ragdoll("SkiGuyRagdoll");
        game.ragDoll2 = Ragdoll("SkiGuyProRagdoll");
        game.ragDoll3 = Ragdoll("RoboRagdoll");
        game.scoreText = Label("Score");
        game.scoreMultiplierText = Label("Multiplier");
        game.reviveButton = Press("Revive", false, game.RevivePlayer);
        gameOver.gameOverPanel = Label("GameOver", "Game over", false).gameObject;
        // Parenting PlayAgain to the hidden panel keeps it off the screen until GameOver activates
        // the panel. Its listeners save the cash, sync the points, then reload through
        // mainMenu.Play.
        Press("PlayAgain", true, game.SaveCash, game.SyncPoints, mainMenu.Play).transform.parent = gameOver.gameOverPanel.transform;

        music.audioList = new List<AudioClip> { new AudioClip("Music1"), new AudioClip("Music2"), new AudioClip("Music3") };
        music.collisionAudioList = new List<AudioClip> { new AudioClip("Crash1"), new AudioClip("Crash2") };
        music.audioSource = Sound(gameManager);
        music.windNoiseSource = Sound(gameManager, "Wind", 0.5f);
        music.collisionAudioSource = Sound(gameManager);

        var tree = Tree();
        // The pooled ground is a prefab, so its triggers stay inert until the pool hands out
        // copies. The tree prefab is the same object used for the three live trees below.
        pooler.pools = new List<ObjectPooler.Pool> {
            new ObjectPooler.Pool { tag = "Ground", prefab = Ground(Host.Prefab("Ground")), size = 3 },
            new ObjectPooler.Pool { tag = "Tree", prefab = tree, size = 15 },
        };
        // This first live piece spans z 90 to 190, with its floor at 140 and its spawn trigger at
        // 170. Passing that trigger brings the next piece in at z 190.
        Ground(Make("Ground", new Vector3(0, 0, 90)));
        // Each copy keeps its trigger offsets, so the tree at (-10, 0, 130) has its HighPoint at
        // (-5, 0, 130) and its LowPoint at (-18, 0, 130).
        foreach (var at in new[] { new Vector3(-10, 0, 130), new Vector3(12, 0, 150), new Vector3(0, 0, 180) })
            Object.Instantiate(tree, at, Quaternion.identity);
    }
}
