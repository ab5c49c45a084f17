/*
 * Builds each scene in code and plays one scripted session through it, printing the game's state
 * after each step. Main registers one builder per scene name in Engine.Scenes. A load only queues
 * the name, and the builder's objects replace the old ones at the end of the frame, so every
 * scene-changing call is followed by a Step before anything is looked up. Builders make most
 * objects inactive, fill their fields and activate them last, so the game's components start with
 * their references set. Layers and the shared z plane are constants so that rays, overlap spheres
 * and triggers line up.
 */
using System;
using System.Reflection;
using CnControls;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The game's start on the stand-ins. It does Unity's part and no more: it registers builders for
/// the scenes as they hold the game's objects (art is a blank placeholder), loads the menu and plays
/// one session with the player's touches, triggers and animation events. Every line it prints is
/// read from the game's objects.
/// </summary>
static class Program
{
    /// <summary>
    /// Layer numbers. Each mask below is 1 shifted by one of them, so HitLayer 10 gives 1024 and
    /// PlayerLayer 8 gives 256. Guns and the axe aim at HitLayer, and in these scenes only the
    /// zombie's hit zones are on it.
    /// </summary>
    const int PlayerLayer = 8;
    const int GroundLayer = 9;
    const int HitLayer = 10;
    const int EnemyLayer = 11;
    /// <summary>
    /// Every body in play sits at this z. Hit zones are children at local z 0, and guns cast along
    /// x only, so a shot can meet a zone only when both share this plane.
    /// </summary>
    const float PlaneZ = -0.86f;

    static int Main()
    {
        // A fixed seed, so values drawn from UnityEngine.Random repeat from run to run.
        UnityEngine.Random.InitState(1);
        Engine.Scenes["mainMenu"] = MainMenu;
        // Level 1 answers to plain "level"; levels 2 to 4 are "level2" to "level4".
        Engine.Scenes["level"] = () => Level(1);
        for (int number = 2; number <= 4; number++)
        {
            // This takes a copy on each pass. Without it, every lambda would capture the one loop
            // variable, which ends at 5, and every level scene would build Level(5).
            int level = number;
            Engine.Scenes["level" + level] = () => Level(level);
        }

        Application.LoadLevelAsync("mainMenu");
        // The load is only queued, so the five steps let the menu scene be built and its objects
        // run before they are read.
        Engine.Step(5);
        mainMenuSript menu = Object.FindObjectOfType<mainMenuSript>();
        Print("menu", "signed in " + Find<googlePlayServices>().m_googlePlayConnect + ", ad loaded " + AdLoaded()
            + ", Continue " + On(menu.m_continueButton) + ", Leaders " + On(menu.m_leadersButton));

        menu.newgameButtonClick();
        // Starting a game changes the scene, so one step passes before the new level's objects are
        // found.
        Engine.Step();
        Print("new game", "scene " + Application.loadedLevelName + ", level " + Find<saveDataObj>().m_currentLevelNumber
            + ", pistol " + Find<saveDataObj>().m_pistol);

        playerController player = Find<playerController>();
        CnInputManager.SetButton("moveRight", true);
        Engine.Step(25);
        Print("walk right", "x " + player.transform.position.x.ToString("0.00") + ", speed " + player.GetComponent<Animator>().GetFloat("speed")
            + ", runForward " + player.GetComponent<Animator>().GetInteger("runForward"));
        CnInputManager.SetButton("moveRight", false);
        Engine.Step(15);

        player.lootWeapon(1);
        Engine.Step(2);
        Print("loot pistol", "weapon " + player.m_weaponModel + ", pistol out " + player.m_pistolDesert.gameObject.activeSelf
            + ", saved pistol " + Find<saveDataObj>().m_pistol);

        EnemyHealth zombie = Find<EnemyHealth>();
        CnControls.SimpleJoystick.SetTouchJoystic(true);
        // Stops after 40 shots or as soon as the zombie's object is deactivated, whichever comes
        // first; two steps follow each shot.
        for (int shot = 0; shot < 40 && zombie.gameObject.activeSelf; shot++)
        {
            // Checked before each shot because weaponGun.Shoot does nothing on an empty clip. With
            // the pistol's default clip of 7, the eighth pass reloads first.
            if (player.m_pistolDesert.bulletsLeft() == 0)
            {
                player.SendMessage("reload");
            }
            player.SendMessage("shoot_Desert");
            Engine.Step(2);
            Print("fire", "zombie health " + zombie.CurHealth + ", clip " + player.m_pistolDesert.bulletsLeft());
        }
        CnControls.SimpleJoystick.SetTouchJoystic(false);
        Engine.Step();
        Print("zombie down", "active " + zombie.gameObject.activeSelf + ", score " + Find<saveDataObj>().m_points
            + ", body shots " + Find<saveDataObj>().m_bodyShot);

        // The trigger is called directly with the player's collider, so the exit fires without the
        // player walking to x 60.
        Find<Level2NextLevel>().SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Engine.Step();
        Print("exit", "save " + PlayerPrefs.GetString("saveData") + ", reported score " + PlayerPrefs.GetInt("score")
            + ", scene " + Application.loadedLevelName);

        // Looked up again in case the exit loaded a new scene, whose objects replace the old ones.
        player = Find<playerController>();
        EnemyZombie attacker = Find<EnemyZombie>();
        Engine.Step();
        // The collider is passed by hand, so no physics overlap is needed to start the zombie's
        // trigger.
        attacker.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Animator attackerAnimator = attacker.GetComponent<Animator>();
        // The Animator runs no controller here, so the attack's animation event is played by hand.
        // Each time "Atack" is set, it is cleared and playerDamage is sent. Clearing it matters,
        // because a set bool stays true and would otherwise deal damage every frame.
        for (int frame = 0; frame < 2000 && player.gameObject.activeSelf; frame++)
        {
            Engine.Step();
            if (attackerAnimator.GetBool("Atack"))
            {
                attackerAnimator.SetBool("Atack", false);
                attacker.SendMessage("playerDamage");
                Print("hit", "player health " + player.GetComponent<playerHealth>().currentHealth);
            }
        }
        continueBlock prompt = Find<continueBlock>();
        Print("dead", "player active " + player.gameObject.activeSelf + ", continue block shown " + (prompt != null));

        Engine.Step();
        prompt.continueNo();
        // Any scene change lands only at the end of a frame, so the menu is looked up again only
        // after these steps.
        Engine.Step(3);
        menu = Object.FindObjectOfType<mainMenuSript>();
        Print("no", "scene " + Application.loadedLevelName + ", Continue " + On(menu.m_continueButton)
            + ", saved level " + Find<saveDataObj>().m_currentLevelNumber);

        menu.continueButtonClick();
        Engine.Step();
        Print("continue", "scene " + Application.loadedLevelName + ", player at x " + Find<playerController>().transform.position.x);
        return 0;
    }

    static void Print(string step, string state)
    {
        Console.WriteLine("[" + step + "] " + state);
    }

    static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    static string On(Button button)
    {
        // Reports the Button component's enabled flag, not whether its object is active, so a
        // hidden but enabled button still reads "on".
        return button.enabled ? "on" : "off";
    }

    static bool AdLoaded()
    {
        // m_ad is a private instance field of admobMy and is read by reflection. If the field is
        // missing, null or of another type, this throws rather than returning false.
        FieldInfo field = typeof(admobMy).GetField("m_ad", BindingFlags.Instance | BindingFlags.NonPublic);
        return ((InterstitialAd)field.GetValue(Find<admobMy>())).IsLoaded();
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
        {
            // Passing false keeps the local values, so x, y and z are offsets from the parent;
            // with no parent they are world coordinates.
            gameObject.transform.SetParent(parent, false);
        }
        gameObject.transform.localPosition = new Vector3(x, y, z);
        return gameObject;
    }

    static GameObject UIObject(string name, Transform parent = null)
    {
        // Made with a RectTransform from the start, so the UI components added next sit on one.
        GameObject gameObject = new GameObject(name, typeof(RectTransform));
        if (parent != null)
        {
            gameObject.transform.SetParent(parent, false);
        }
        return gameObject;
    }

    static T UI<T>(string name, Transform parent = null) where T : Component
    {
        return UIObject(name, parent).AddComponent<T>();
    }

    static Button Button(string label, Transform parent = null)
    {
        // The button object takes the label as its name, and its caption is a Text child named
        // "Text".
        Button button = UI<Button>(label, parent);
        UI<Text>("Text", button.transform).text = label;
        return button;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static void MainMenu()
    {
        // Made before the menu component, so they already exist when it is added.
        Make("saveDataObj").AddComponent<saveDataObj>();
        Make("googlePlayServices").AddComponent<googlePlayServices>();
        Make("admob").AddComponent<admobMy>();
        Transform canvas = UI<Image>("Canvas").transform;
        mainMenuSript menu = Make("mainMenu").AddComponent<mainMenuSript>();
        menu.m_continueButton = Button("Continue", canvas);
        menu.m_newgameButton = Button("New Game", canvas);
        menu.m_leadersButton = Button("Leaders", canvas);
        menu.m_progressBarBiohazard = UI<Image>("biohazard", canvas).gameObject;
        menu.m_progressBarBiohazard.SetActive(false);
        menu.m_loadingText = UI<Text>("loading", canvas);
        menu.m_loadingText.text = "Loading...";
        menu.m_loadingText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Prefabs are kept under an inactive holder, so they take no part in the level; their copies
    /// are live.
    /// </summary>
    static GameObject Prefab(Transform holder, string name, params Type[] components)
    {
        GameObject prefab = new GameObject(name, components);
        prefab.transform.SetParent(holder, false);
        return prefab;
    }

    static void Level(int number)
    {
        // Deactivated before anything is parented to it, so every prefab below is inactive from
        // the moment it is made.
        GameObject prefabs = Make("prefabs");
        prefabs.SetActive(false);

        // Centred at x 50 with a box 200 wide and 1 high, the ground spans x -50 to 150 with its
        // top at y 0.
        GameObject ground = Make("ground", null, 50, -0.5f, PlaneZ);
        ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 4);
        ground.layer = GroundLayer;
        ground.tag = "ground";

        GameObject manager = Make("bulletManager");
        // Kept inactive while its fields are filled and activated at the end. It is built before
        // the player, whose weapons find it with FindObjectOfType when they wake.
        manager.SetActive(false);
        bulletManager bullets = manager.AddComponent<bulletManager>();
        GameObject tracer = Prefab(prefabs.transform, "tracer", typeof(Rigidbody), typeof(tracerScriptPlayer));
        bullets.m_tracer = tracer;
        bullets.m_tracerCount = 3;
        GameObject meat = Prefab(prefabs.transform, "meatHit", typeof(ParticleSystem));
        effectScriptActive meatEffect = meat.AddComponent<effectScriptActive>();
        meatEffect.m_particleSystems = new[] { meat.GetComponent<ParticleSystem>() };
        bullets.m_meatHitEffect = new[] { meat };
        bullets.m_meatEffectCount = 3;
        bullets.m_blood2 = Prefab(prefabs.transform, "blood2", typeof(ParticleSystem));
        bullets.m_blood2ListCount = 2;
        bullets.m_pistolShotAudio = Clip("pistolShot");
        bullets.m_rifleShotAudio = Clip("rifleShot");
        bullets.m_axeAtack = new[] { Clip("axeSwing") };
        bullets.m_axeHit = new[] { Clip("axeHit") };
        bullets.m_deathSounds = new[] { Clip("death") };
        bullets.m_addDamage = new[] { Clip("hurt") };
        bullets.m_gruntZombie = new[] { Clip("grunt") };
        bullets.m_hitZombieReactionSounds = new[] { Clip("zombieHit") };
        manager.SetActive(true);

        Transform canvas = UI<Image>("Canvas").transform;
        Slider healthSlider = UI<Slider>("healthSlider", canvas);
        Image damageImage = UI<Image>("damageImage", canvas);
        // The player must exist before the camera below, which finds it in order to follow it.
        Player(healthSlider, damageImage, prefabs.transform);
        Hud(canvas, prefabs.transform);

        GameObject camera = Make("camera", null, 0, 3, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        CameraFollow follow = camera.AddComponent<CameraFollow>();
        follow.target = Find<playerController>().transform;
        follow.m_leftBorder = Make("leftBorder", null, -10);
        follow.m_rightBorder = Make("rightBorder", null, 100);

        // The zombie stands at x 15 in level 1 and at x 8 in later levels.
        Zombie(number == 1 ? 15 : 8, prefabs.transform);

        GameObject exit = Make("exit", null, 60, 1, PlaneZ);
        // Kept inactive until every field is wired and activated at the end of the builder.
        exit.SetActive(false);
        exit.AddComponent<BoxCollider>().isTrigger = true;
        Level2NextLevel next = exit.AddComponent<Level2NextLevel>();
        next.m_currentLevel = number;
        next.m_nextLevelImage = UI<Image>("nextLevelImage", canvas);
        next.m_nextLevelImage.gameObject.SetActive(false);
        next.m_loadingText = UI<Text>("loading", canvas);
        next.m_loadingText.gameObject.SetActive(false);
        next.m_biohazardSimbol = UI<Image>("biohazard", canvas).gameObject;
        next.m_biohazardSimbol.SetActive(false);
        exit.SetActive(true);
    }

    static void Player(Slider healthSlider, Image damageImage, Transform prefabs)
    {
        GameObject root = Make("player", null, 0, 0, PlaneZ);
        // Inactive until every component and field is set, so the components' start-up code runs
        // with them filled.
        root.SetActive(false);
        root.tag = "Player";
        root.layer = PlayerLayer;
        root.AddComponent<Rigidbody>();
        root.AddComponent<Animator>();
        root.AddComponent<AudioSource>();
        root.AddComponent<CapsuleCollider>();
        playerController player = root.AddComponent<playerController>();
        playerHealth health = root.AddComponent<playerHealth>();
        root.AddComponent<IKHandler>();
        player.groundCheck = Make("groundCheck", root.transform).transform;
        player.m_enemyCheck = Make("enemyCheck", root.transform, 0, 1, 0.5f).transform;
        player.shoulderTrans = Make("shoulder", root.transform, 0, 1.1f).transform;
        player.m_pistolDesert = Weapon<pistolDesert>("pistol", player.shoulderTrans);
        player.m_g36Gun = Weapon<g36Gun>("rifle", player.shoulderTrans);
        // Set while the player is still inactive, so the rifle's Awake, which fills the clip from
        // m_clipSize, gives 30 rather than the default 7.
        player.m_g36Gun.m_clipSize = 30;
        player.m_fireAxe = Weapon<fireAxe>("axe", player.shoulderTrans);
        // The axe has no weaponGun base, so Weapon does not set its layer; it gets the hit-zone
        // mask here.
        player.m_fireAxe.m_enemyLayer = 1 << HitLayer;
        player.runSpeed = 6;
        player.walkSpeed = 2;
        player.backSpeed = 3;
        player.jumpHeight = 300;
        // The ground mask, 512, matches the ground object's layer; the enemy body mask, 2048,
        // matches the zombie root.
        player.groundLayer = 1 << GroundLayer;
        player.m_enemyLayer = 1 << HitLayer;
        player.m_enemyBodyLayer = 1 << EnemyLayer;
        health.fullHealth = 100;
        health.m_healthSlider = healthSlider;
        health.damageScreen = damageImage;
        GameObject ragdoll = Prefab(prefabs, "playerRagdoll", typeof(AudioSource));
        ragdoll.AddComponent<playerRagDollSound>();
        health.m_ragDoll = ragdoll;
        root.SetActive(true);
    }

    static T Weapon<T>(string name, Transform shoulder) where T : Component
    {
        GameObject weapon = Make(name, shoulder);
        // The AudioSource is added before T, so it is already there when the weapon's Awake looks
        // it up.
        weapon.AddComponent<AudioSource>();
        T script = weapon.AddComponent<T>();
        // The as-cast gives null for the axe, which then skips the shoot mask.
        weaponGun gun = script as weaponGun;
        if (gun != null)
        {
            gun.m_shootLayer = 1 << HitLayer;
        }
        return script;
    }

    static void Hud(Transform canvas, Transform prefabs)
    {
        GameObject picker = UIObject("weaponPicker", canvas);
        picker.SetActive(false);
        weaponSnapScrolling scrolling = picker.AddComponent<weaponSnapScrolling>();
        scrolling.m_axe = Slot("axeSlot", prefabs);
        scrolling.m_pistol = Slot("pistolSlot", prefabs);
        scrolling.m_rifle = Slot("rifleSlot", prefabs);
        scrolling.m_panOffset = 10;
        picker.SetActive(true);

        GameObject controls = UIObject("controls", canvas);
        controls.SetActive(false);
        buttonAnimationUI buttons = controls.AddComponent<buttonAnimationUI>();
        buttons.m_jumpButton = UI<Animator>("jump", controls.transform);
        buttons.m_moveRight = UI<Animator>("moveRight", controls.transform);
        buttons.m_moveLeft = UI<Animator>("moveLeft", controls.transform);
        buttons.m_joystick = UI<Image>("joystick", controls.transform).gameObject;
        buttons.m_nextWeapon = UI<Image>("nextWeapon", controls.transform).gameObject;
        buttons.m_previousWeapon = UI<Image>("previousWeapon", controls.transform).gameObject;
        buttons.m_sliderWeapon = picker;
        buttons.m_playerWeaponImage = UI<Image>("weaponImage", controls.transform);

        // The continue block is wired but left inactive. The controls it hangs on are activated
        // only after it is set.
        GameObject block = UIObject("continueBlock", canvas);
        block.SetActive(false);
        continueBlock prompt = block.AddComponent<continueBlock>();
        prompt.m_titleText = UI<Text>("title", block.transform);
        prompt.m_titleText.text = "You are dead";
        prompt.m_continueText = UI<Text>("question", block.transform);
        prompt.m_continueText.text = "Continue?";
        prompt.m_continueTimerText = UI<Text>("timer", block.transform);
        prompt.m_yesButton = Button("Yes", block.transform);
        prompt.m_noButton = Button("No", block.transform);
        buttons.m_continueBlock = block;
        controls.SetActive(true);
    }

    static GameObject Slot(string name, Transform prefabs)
    {
        // Slots are made under the inactive prefab holder.
        GameObject slot = UIObject(name, prefabs);
        ((RectTransform)slot.transform).sizeDelta = new Vector2(100, 100);
        return slot;
    }

    static void Zombie(float x, Transform prefabs)
    {
        GameObject root = Make("zombie", null, x, 0, PlaneZ);
        // Inactive until built, like the player. The root is on EnemyLayer, which matches the
        // player's body mask, while its zones are on HitLayer.
        root.SetActive(false);
        root.tag = "enemy";
        root.layer = EnemyLayer;
        root.AddComponent<Rigidbody>();
        root.AddComponent<Animator>();
        root.AddComponent<AudioSource>();
        root.AddComponent<CapsuleCollider>();
        root.AddComponent<BoxCollider>().isTrigger = true;
        EnemyHealth health = root.AddComponent<EnemyHealth>();
        health.m_ragDoll = Prefab(prefabs, "zombieRagdoll");
        EnemyZombie zombie = root.AddComponent<EnemyZombie>();
        // Part 1, the head, spans y 1.4 to 1.8; part 2, the body, 0.8 to 1.4; and part 3, the
        // legs, 0 to 0.8, so the boxes stack without gaps. A gun at shoulder height 1.1 on a
        // player at y 0 meets the body zone.
        zombie.hitPosition = new[] { Zone("HeadHit", root, health, 1, 1.6f, 0.4f), Zone("BodyHeat", root, health, 2, 1.1f, 0.6f), Zone("LegsHit", root, health, 3, 0.4f, 0.8f) };
        zombie.m_playerSensore = Make("sensor", root.transform, 0, 0.5f, 0.5f).transform;
        zombie.runSpeed = 4;
        zombie.walkSpeed = 1;
        zombie.detectionTime = 1;
        zombie.m_layerPlayer = 1 << PlayerLayer;
        zombie.m_enemyLayer = 1 << HitLayer;
        root.SetActive(true);
    }

    static Transform Zone(string name, GameObject root, EnemyHealth health, int part, float y, float height)
    {
        GameObject zone = Make(name, root.transform, 0, y);
        zone.tag = "enemy";
        zone.layer = HitLayer;
        zone.AddComponent<BoxCollider>().size = new Vector3(0.5f, height, 2f);
        // Every zone reports to the same EnemyHealth, with its own part number and 10 damage.
        InputDamage damage = zone.AddComponent<InputDamage>();
        damage.hp = health;
        damage.m_partBody = part;
        damage.m_damage = 10;
        return zone.transform;
    }
}
