using CnControls;
using UnityEngine;
using Xunit;

/// <summary>
/// The player, its weapons and its HUD.
/// </summary>
public class PlayerTests
{
    static Animator Anim(Component component)
    {
        return component.GetComponent<Animator>();
    }

    static weaponSnapScrolling Picker()
    {
        GameObject prefabs = Host.Make("prefabs");
        // The templates stay under an inactive parent that is not a child of the picker, so only
        // slots the picker lays out are counted.
        prefabs.SetActive(false);
        weaponSnapScrolling picker = new GameObject("weaponPicker", typeof(RectTransform)).AddComponent<weaponSnapScrolling>();
        picker.m_axe = Slot("axeSlot", prefabs);
        picker.m_pistol = Slot("pistolSlot", prefabs);
        picker.m_rifle = Slot("rifleSlot", prefabs);
        // Each slot is 100 wide, so with this offset the slots sit 110 apart: 0, 110, 220.
        picker.m_panOffset = 10;
        return picker;
    }

    static GameObject Slot(string name, GameObject prefabs)
    {
        GameObject slot = new GameObject(name, typeof(RectTransform));
        slot.transform.SetParent(prefabs.transform, false);
        ((RectTransform)slot.transform).sizeDelta = new Vector2(100, 100);
        return slot;
    }

    static float[] SlotPositions(weaponSnapScrolling picker)
    {
        RectTransform[] slots = picker.GetComponentsInChildren<RectTransform>();
        // GetComponentsInChildren returns the picker's own RectTransform first, so index 0 is
        // skipped and only the slot positions are kept.
        float[] positions = new float[slots.Length - 1];
        for (int i = 1; i < slots.Length; i++)
        {
            positions[i - 1] = slots[i].localPosition.x;
        }
        return positions;
    }

    static buttonAnimationUI Controls()
    {
        GameObject controls = Host.Make("controls");
        buttonAnimationUI buttons = controls.AddComponent<buttonAnimationUI>();
        buttons.m_jumpButton = Host.Make("jump", controls.transform).AddComponent<Animator>();
        buttons.m_moveRight = Host.Make("moveRight", controls.transform).AddComponent<Animator>();
        buttons.m_moveLeft = Host.Make("moveLeft", controls.transform).AddComponent<Animator>();
        buttons.m_joystick = Host.Make("joystick", controls.transform);
        buttons.m_nextWeapon = Host.Make("nextWeapon", controls.transform);
        buttons.m_previousWeapon = Host.Make("previousWeapon", controls.transform);
        buttons.m_sliderWeapon = Host.Make("weaponPicker", controls.transform);
        // Starts hidden so the test can see death show it.
        buttons.m_continueBlock = Host.Make("continueBlock");
        buttons.m_continueBlock.SetActive(false);
        return buttons;
    }

    [Fact]
    public void TouchButtonsRampTheMoveAndTheKeyboardMovesWhenStill()
    {
        Engine.Reset();
        playerController player = Host.Player();
        Rigidbody body = player.GetComponent<Rigidbody>();
        // Two steps let the player settle onto the ground before any input.
        Engine.Step(2);
        CnInputManager.SetButton("moveRight", true);
        Engine.Step(3);
        Assert.Equal(0.3f, Anim(player).GetFloat("speed"), 4);
        Assert.Equal(1, Anim(player).GetInteger("runForward"));
        // These are the values after three steps of holding the button: speed 0.3 and x velocity
        // 1.8.
        Assert.Equal(1.8f, body.velocity.x, 4);
        Assert.Equal(0f, body.velocity.z);
        CnInputManager.SetButton("moveRight", false);
        Engine.Step(5);
        Assert.Equal(0f, Anim(player).GetFloat("speed"));
        Assert.Equal(0, Anim(player).GetInteger("runForward"));
        // The keyboard axis is read only once the touch buttons are released and the ramp is back
        // at 0.
        Input.SetAxis("Horizontal", -1);
        Engine.Step();
        Assert.Equal(-1, Anim(player).GetInteger("runForward"));
        Assert.Equal(-2.7f, body.velocity.x, 4);
    }

    [Fact]
    public void JumpWorksOnlyOnTheGround()
    {
        Engine.Reset();
        playerController player = Host.Player();
        Rigidbody body = player.GetComponent<Rigidbody>();
        Engine.Step(2);
        Assert.True(player.getGrounded());
        CnInputManager.SetButton("Jump", true);
        Engine.Step(3);
        CnInputManager.SetButton("Jump", false);
        Assert.Equal(6f, body.velocity.y, 4);
        Engine.Step(3);
        Assert.False(player.getGrounded());
        Assert.False(Anim(player).GetBool("grounded"));
        Input.SetAxis("Jump", 1);
        Engine.Step();
        // A jump input in the air leaves the vertical velocity as the ground jump set it.
        Assert.Equal(6f, body.velocity.y, 4);
    }

    [Fact]
    public void JoystickPlacesTheAimAndTheFacingFollowsIt()
    {
        Engine.Reset();
        playerController player = Host.Player();
        Engine.Step(2);
        Assert.True(player.GetFacingRight());
        CnInputManager.SetAxis("Horizontal", -1);
        CnInputManager.SetAxis("Vertical", 0.5f);
        Engine.Step();
        // A joystick at (-1, 0.5) gives the aim point (-10, 2, 0).
        Assert.Equal(new Vector3(-10, 2, 0), player.lookPos);
        Assert.False(player.GetFacingRight());
        Assert.Equal(-1f, player.GetFacing());
        Vector3 aim = player.shoulderTrans.forward;
        Assert.True(aim.x < 0 && aim.y > 0);
    }

    [Fact]
    public void HandsReachForTheAimPointOnlyWhileStanding()
    {
        Engine.Reset();
        playerController player = Host.Player();
        Animator animator = player.GetComponent<Animator>();
        Engine.Step(2);
        Assert.Equal(1f, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
        Assert.Equal(1f, animator.GetIKPositionWeight(AvatarIKGoal.LeftHand));
        // Standing, the left hand aims at the default point 10 units to the right.
        Assert.Equal(new Vector3(10, 0, 0), animator.GetIKPosition(AvatarIKGoal.LeftHand));
        CnInputManager.SetButton("moveRight", true);
        Engine.Step(3);
        Assert.True(player.GetComponent<IKHandler>().m_runFlag);
        Assert.Equal(0f, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
    }

    [Fact]
    public void PistolEventShootsTheEnemyAlongTheFacing()
    {
        Engine.Reset();
        playerController player = Host.Player();
        EnemyHealth enemy = Host.Enemy<EnemyZombie>(3).GetComponent<EnemyHealth>();
        player.m_pistol = true;
        Input.SetKeyDown("1");
        Engine.Step(2);
        Assert.True(player.m_pistolDesert.gameObject.activeSelf);
        // A touched joystick counts as firing.
        SimpleJoystick.SetTouchJoystic(true);
        Engine.Step();
        Assert.True(Anim(player).GetBool("fire"));
        Assert.False(Anim(player).GetBool("fireMelee"));
        // The animation event is sent directly so the hit does not depend on animation timing.
        player.SendMessage("shoot_Desert");
        Assert.Equal(90, enemy.CurHealth);
        Engine.Step();
        Assert.Equal(6, Anim(player).GetInteger("buletcount"));
    }

    [Fact]
    public void ReloadEventsPlayTheRifleSoundsAndRefill()
    {
        Engine.Reset();
        // The pistol reload clips are set before the player is created.
        Host.Bullets(bullets =>
        {
            bullets.m_audioPistolReload = Host.Clip("pistolReload");
            bullets.m_audioPistolReloadMidle = Host.Clip("pistolReloadMiddle");
            bullets.m_audioPistolReloadEnd = Host.Clip("pistolReloadEnd");
        });
        playerController player = Host.Player();
        AudioSource audio = player.m_g36Gun.GetComponent<AudioSource>();
        player.m_rifle = true;
        Input.SetKeyDown("2");
        Engine.Step(2);
        player.SendMessage("shoot_g36");
        Assert.Equal(6, player.m_g36Gun.bulletsLeft());
        player.SendMessage("reloadStart");
        Assert.Equal("rifleReload", audio.clip.name);
        player.SendMessage("reload");
        Assert.Equal(7, player.m_g36Gun.bulletsLeft());
        Assert.Equal("rifleReloadEnd", audio.clip.name);

        // The pistol plays its own start, middle and end sounds.
        audio = player.m_pistolDesert.GetComponent<AudioSource>();
        player.m_pistol = true;
        Input.SetKeyDown("1");
        Engine.Step(2);
        player.SendMessage("reloadStart");
        Assert.Equal("pistolReload", audio.clip.name);
        player.SendMessage("reloadMiddle");
        Assert.Equal("pistolReloadMiddle", audio.clip.name);
        player.SendMessage("reloadEnd");
        Assert.Equal("pistolReloadEnd", audio.clip.name);
    }

    [Fact]
    public void AxeSwingHitsTheEnemyInReachOnce()
    {
        Engine.Reset();
        playerController player = Host.Player();
        EnemyHealth enemy = Host.Enemy<EnemyZombie>(1).GetComponent<EnemyHealth>();
        Engine.Step();
        player.SendMessage("AxeAtackTrue");
        Assert.Equal("axeSwing", player.m_fireAxe.GetComponent<AudioSource>().clip.name);
        Engine.Step(2);
        // One hit takes 10, as the pistol shot does.
        Assert.Equal(90, enemy.CurHealth);
        Assert.Equal("axeHit", player.m_fireAxe.GetComponent<AudioSource>().clip.name);
        // The swing hits only once, so the window is closed and reopened before the second hit (90
        // → 80).
        player.SendMessage("AxeAtackFalse");
        player.SendMessage("AxeAtackTrue");
        Engine.Step();
        Assert.Equal(80, enemy.CurHealth);
    }

    [Fact]
    public void WeaponCycleAndKeysSkipLockedGuns()
    {
        Engine.Reset();
        playerController player = Host.Player();
        player.m_rifle = true;
        Engine.Step();
        // The pistol is locked, so cycling skips model 1: the axe (3) goes to the rifle (2), and
        // previous from 2 wraps back to 3.
        player.nextWeapon();
        Assert.Equal(2, player.m_weaponModel);
        Engine.Step();
        Assert.True(player.m_g36Gun.gameObject.activeSelf);
        Assert.False(player.m_pistolDesert.gameObject.activeSelf);
        Assert.False(player.m_fireAxe.gameObject.activeSelf);
        Assert.Equal(2, Anim(player).GetInteger("weraponModel"));
        // A full rifle shows 7, so the pistol's 6 after one shot is one spent round.
        Assert.Equal(7, Anim(player).GetInteger("buletcount"));
        player.nextWeapon();
        Assert.Equal(3, player.m_weaponModel);
        player.previousWeapon();
        Assert.Equal(2, player.m_weaponModel);
        player.previousWeapon();
        Assert.Equal(3, player.m_weaponModel);
        Input.SetKeyDown("1");
        // The key for a locked gun is ignored.
        Engine.Step();
        Assert.Equal(3, player.m_weaponModel);
        Input.SetKeyDown("2");
        Engine.Step();
        Assert.Equal(2, player.m_weaponModel);
        Input.SetKeyDown("3");
        Engine.Step(2);
        Assert.True(player.m_fireAxe.gameObject.activeSelf);
    }

    [Fact]
    public void LootUnlocksSavesRelaysThePickerAndEquipsOnlyWithAPicker()
    {
        Engine.Reset();
        saveDataObj progress = Host.Services();
        weaponSnapScrolling picker = Picker();
        playerController player = Host.Player();
        Engine.Step();
        player.lootWeapon(2);
        Assert.True(player.m_rifle);
        Assert.True(progress.m_rifle);
        Assert.Equal(2, player.m_weaponModel);
        // The picker gains the rifle slot one 110 step after the axe.
        Assert.Equal(new[] { 0f, 110f }, SlotPositions(picker));
        Engine.Step();
        Assert.True(player.m_g36Gun.gameObject.activeSelf);

        Engine.Reset();
        player = Host.Player();
        Engine.Step();
        // This run has no save services and no picker, so the loot does not unlock or select the
        // pistol.
        player.lootWeapon(1);
        Assert.False(player.m_pistol);
        Assert.Equal(3, player.m_weaponModel);
    }

    [Fact]
    public void GunNextToAnEnemySwitchesToMeleeAndHitsTheFirstZoneInReach()
    {
        Engine.Reset();
        playerController player = Host.Player();
        EnemyZombie enemy = Host.Enemy<EnemyZombie>(0.9f);
        player.m_pistol = true;
        Engine.Step();
        player.nextWeapon();
        // Gives the switch to the pistol time to finish before firing.
        Engine.Step(10);
        SimpleJoystick.SetTouchJoystic(true);
        Engine.Step();
        // With an enemy 0.9 away, firing turns into a melee attack rather than a shot.
        Assert.True(Anim(player).GetBool("fireMelee"));
        Assert.False(Anim(player).GetBool("fire"));
        player.MeleeAtackEnemy();
        Assert.True(Anim(enemy).GetBool("atackMelee"));

        // The first enemy is disabled so only the second one is in reach.
        enemy.gameObject.SetActive(false);
        Jason2EnemyZombie jason = Host.Enemy<Jason2EnemyZombie>(0.9f);
        Engine.Step();
        player.MeleeAtackEnemy();
        Assert.True(Anim(jason).GetBool("atackMelee"));
    }

    [Fact]
    public void StompKnocksTheEnemyDownOnlyWhileFalling()
    {
        Engine.Reset();
        playerController player = Host.Player();
        EnemyZombie enemy = Host.Enemy<EnemyZombie>(0.3f);
        Rigidbody body = player.GetComponent<Rigidbody>();
        Engine.Step();
        // The trigger entry is sent by hand so the enemy counts as underfoot.
        player.SendMessage("OnTriggerEnter", enemy.GetComponent<BoxCollider>());
        body.velocity = new Vector3(0, 2, 0);
        Engine.Step(2);
        // A rising player does not knock the enemy down; only a falling one does.
        Assert.False(Anim(enemy).GetBool("fall"));
        body.velocity = new Vector3(0, -2, 0);
        Engine.Step(2);
        Assert.True(Anim(enemy).GetBool("fall"));

        enemy.gameObject.SetActive(false);
        Jason2EnemyZombie jason = Host.Enemy<Jason2EnemyZombie>(0.3f);
        Engine.Step();
        player.SendMessage("OnTriggerEnter", jason.GetComponent<BoxCollider>());
        body.velocity = new Vector3(0, -2, 0);
        Engine.Step(2);
        Assert.True(Anim(jason).GetBool("fall"));
    }

    [Fact]
    public void DamageFlashesAndFadesAndDeathLeavesTheRagdollAndTheContinueBlock()
    {
        Engine.Reset();
        playerController player = Host.Player();
        playerHealth health = player.GetComponent<playerHealth>();
        buttonAnimationUI controls = Controls();
        // This hit comes before the first step and does not count; health still reads 100 after
        // it.
        health.addDamage(30);
        Engine.Step();
        Assert.Equal(100, health.currentHealth);
        health.addDamage(30);
        // The second hit does count: 100 - 30 = 70.
        Assert.Equal(70, health.m_healthSlider.value);
        Engine.Step();
        Assert.True(health.damageScreen.enabled);
        Assert.Equal(1f, health.damageScreen.color.a);
        Engine.Step(30);
        Assert.False(health.damageScreen.gameObject.activeSelf);
        player.transform.position = new Vector3(4, 0, Host.PlaneZ);
        // 70 - 70 = 0, which kills the player; the ragdoll is placed at the player's x of 4.
        health.addDamage(70);
        Assert.True(health.m_ragDoll.activeSelf);
        Assert.Equal(4, health.m_ragDoll.transform.position.x);
        Assert.False(player.gameObject.activeSelf);
        Assert.False(health.m_healthSlider.gameObject.activeSelf);
        Assert.False(controls.m_joystick.activeSelf);
        Assert.False(controls.m_jumpButton.gameObject.activeSelf);
        Assert.True(controls.m_continueBlock.activeSelf);
    }

    [Fact]
    public void PickerLaysOutOwnedWeaponsAndSlidesToTheCurrentOne()
    {
        Engine.Reset();
        playerController player = Host.Player();
        player.m_pistol = true;
        player.m_rifle = true;
        weaponSnapScrolling picker = Picker();
        Engine.Step();
        Assert.Equal(new[] { 0f, 110f, 220f }, SlotPositions(picker));
        RectTransform content = (RectTransform)picker.transform;
        // From the axe (3), previous selects the rifle (2).
        player.previousWeapon();
        Engine.Step(26);
        // The slide is not finished after 26 steps. It reaches the rifle slot at -220 (the third
        // slot, 2 × 110) by step 30.
        Assert.Equal(-182f, content.anchoredPosition.x);
        Engine.Step(4);
        Assert.Equal(-220f, content.anchoredPosition.x);

        // A picker that starts before the player lays the slots out once the player is there.
        Engine.Reset();
        picker = Picker();
        Engine.Step();
        Host.Player();
        Engine.Step();
        // Only the axe is owned here, so one slot at 0.
        Assert.Equal(new[] { 0f }, SlotPositions(picker));
    }

    [Fact]
    public void OnlyOneTouchButtonShowsPressedJumpFirst()
    {
        Engine.Reset();
        buttonAnimationUI controls = Controls();
        CnInputManager.SetButton("moveLeft", true);
        CnInputManager.SetButton("moveRight", true);
        Engine.Step();
        // When both move buttons are held only the right one shows pressed. Jump overrides both.
        Assert.True(controls.m_moveRight.GetBool("buttonDown"));
        Assert.False(controls.m_moveLeft.GetBool("buttonDown"));
        CnInputManager.SetButton("Jump", true);
        Engine.Step();
        Assert.True(controls.m_jumpButton.GetBool("buttonDown"));
        Assert.False(controls.m_moveRight.GetBool("buttonDown"));
    }

    [Fact]
    public void CameraFollowsWithLagFurtherLeftWhenFacingLeftAndStopsAtTheBorders()
    {
        Engine.Reset();
        playerController player = Host.Player();
        CameraFollow follow = Host.Make("camera", null, 0, 3, -10).AddComponent<CameraFollow>();
        follow.target = player.transform;
        follow.m_leftBorder = Host.Make("leftBorder", null, -100);
        Engine.Step();
        player.transform.position = new Vector3(10, 0, Host.PlaneZ);
        Engine.Step();
        // One step closes 0.4 of the 10-unit gap to the player.
        Assert.Equal(0.4f, follow.transform.position.x, 4);
        player.transform.position = new Vector3(0.4f, 0, Host.PlaneZ);
        CnInputManager.SetAxis("Horizontal", -1);
        Engine.Step();
        // Facing left pulls the camera further left, to 0.2.
        Assert.Equal(0.2f, follow.transform.position.x, 4);
        follow.m_leftBorder.transform.position = new Vector3(-5, 0, 0);
        Engine.Step();
        // With the left border at -5 the camera stays at 0.2.
        Assert.Equal(0.2f, follow.transform.position.x, 4);
        follow.m_rightBorder = Host.Make("rightBorder");
        player.transform.position = new Vector3(10, 0, Host.PlaneZ);
        CnInputManager.SetAxis("Horizontal", 1);
        Engine.Step();
        // The right border at the origin keeps the camera from following the player to the right.
        Assert.Equal(0.2f, follow.transform.position.x, 4);
    }
}
