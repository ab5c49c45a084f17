/*
 * Drives each enemy type through scripted encounters. Each test resets the scene, places a player
 * and enemies along x with Host, and sends the messages that physics or animation events would
 * send, such as OnTriggerEnter and attack or throw events. It then steps frames and checks
 * animator flags, velocities, health, scoring and active state. The static helpers read the
 * animator, rigidbody velocity, capsule body and player health from a component, count live
 * components of a type, and build held weapons and throwable prefabs. Most tests step once before
 * the first message so every object's setup has run.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The zombies, their hit zones, health and projectiles.
/// </summary>
public class EnemyTests
{
    static Animator Anim(Component component)
    {
        return component.GetComponent<Animator>();
    }

    static Vector3 Velocity(Component component)
    {
        return component.GetComponent<Rigidbody>().velocity;
    }

    static Collider Body(Component component)
    {
        return component.GetComponent<CapsuleCollider>();
    }

    static float Health(Component component)
    {
        return component.GetComponent<playerHealth>().currentHealth;
    }

    static int Alive<T>() where T : Component
    {
        return Object.FindObjectsOfType<T>().Length;
    }

    /// <summary>
    /// Stops stepping as soon as done holds; a condition still false after the frame limit fails
    /// the assertion instead of looping on.
    /// </summary>
    static void StepUntil(Func<bool> done, int frames = 300)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            Engine.Step();
        }
        Assert.True(done());
    }

    /// <summary>
    /// A held weapon under the thrower and the projectile prefab it copies.
    /// </summary>
    static GameObject Held(Component thrower, string name, float forward = 0.3f)
    {
        // The held copy sits 1.5 up and forward ahead of the thrower and starts inactive.
        GameObject held = Host.Make(name, thrower.transform, 0, 1.5f, forward);
        held.SetActive(false);
        return held;
    }

    static GameObject Projectile<T>(string name) where T : Component
    {
        // The prefab gets a rigidbody, box and capsule colliders and the chosen script, with its
        // bodyBloodParticle set to a blood prefab through Host.Set.
        GameObject prefab = Host.Prefab(name, typeof(Rigidbody), typeof(BoxCollider), typeof(CapsuleCollider));
        Host.Set(prefab.AddComponent<T>(), "bodyBloodParticle", Host.Prefab("blood"));
        return prefab;
    }

    [Fact]
    public void ZombieNoticesTurnsRunsAttacksAndHurtsThePlayerOrARival()
    {
        Engine.Reset();
        playerController player = Host.Player();
        // The zombie stands at x = 4, east of the player. After noticing, it turns to yaw 270,
        // facing -x, within 20 frames without moving, and by 60 frames runs at 4 units/s toward
        // the player.
        EnemyZombie zombie = Host.Enemy<EnemyZombie>(4);
        Engine.Step();
        zombie.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.True(Anim(zombie).GetBool("detected"));
        Engine.Step(20);
        Assert.Equal(270f, zombie.transform.eulerAngles.y, 0);
        Assert.Equal(0f, Velocity(zombie).x);
        Engine.Step(40);
        Assert.True(Anim(zombie).GetBool("run"));
        Assert.Equal(-4f, Velocity(zombie).x);
        StepUntil(() => Anim(zombie).GetBool("Atack"));
        Assert.True(Anim(zombie).GetBool("beside"));
        // playerDamage takes 10. With no detectedTarget, targetDamage also hits the player; once
        // detectedTarget is the rival it hurts the rival instead, leaving the player at 80 and the
        // rival at 75.
        zombie.SendMessage("playerDamage");
        Assert.Equal(90, Health(player));

        // The rival is placed 0.8 closer to the player than the attacker.
        EnemyZombie rival = Host.Enemy<EnemyZombie>(zombie.transform.position.x - 0.8f);
        zombie.SendMessage("targetDamage");
        Assert.Equal(80, Health(player));
        zombie.detectedTarget = rival.transform;
        zombie.SendMessage("targetDamage");
        Assert.Equal(80, Health(player));
        Assert.Equal(75, rival.GetComponent<EnemyHealth>().CurHealth);
    }

    [Fact]
    public void HitsBleedAtTheNearestPointCountTheShotAndWakeTheZombie()
    {
        Engine.Reset();
        saveDataObj progress = Host.Services();
        Host.Bullets(bullets =>
        {
            // The first two keep their particles on a child object.
            bullets.m_blood1 = Host.Prefab("blood1");
            Host.Make("particles", bullets.m_blood1.transform).AddComponent<ParticleSystem>();
            bullets.m_blood2 = Host.Prefab("blood2");
            Host.Make("particles", bullets.m_blood2.transform).AddComponent<ParticleSystem>();
            bullets.m_blood3 = Host.Prefab("blood3", typeof(ParticleSystem));
            bullets.m_blood1ListCount = 1;
            bullets.m_blood2ListCount = 1;
            bullets.m_blood3ListCount = 1;
        });
        playerController player = Host.Player(-3);
        EnemyZombie zombie = Host.Enemy<EnemyZombie>(0);
        Engine.Step();
        // Heights 1.7, 1 and 0.2 lie outside the head, body and leg zones, so each blood copy
        // appears at its zone's nearest point: 1.6, 1.1 and 0.4. One pooled copy per kind makes
        // three particle systems, each zone adds one to its own shot counter, and being shot sets
        // detected.
        zombie.hitHead(1.7f);
        zombie.hitBody(1f);
        zombie.hitLegs(0.2f);
        foreach (ParticleSystem blood in Object.FindObjectsOfType<ParticleSystem>())
        {
            string name = blood.transform.root.name;
            float expected = name == "blood1(Clone)" ? 1.6f : name == "blood2(Clone)" ? 1.1f : 0.4f;
            Assert.Equal(expected, blood.transform.position.y, 4);
        }
        Assert.Equal(3, Alive<ParticleSystem>());
        Assert.Equal(1, progress.m_headShot);
        Assert.Equal(1, progress.m_bodyShot);
        Assert.Equal(1, progress.m_legShot);
        Assert.True(Anim(zombie).GetBool("detected"));

        // A shot Jason2 zombie bleeds at the zone too.
        Jason2EnemyZombie jason = Host.Enemy<Jason2EnemyZombie>(2, enemy => enemy.headBloodParticle = Host.Prefab("jasonBlood", typeof(ParticleSystem)));
        Engine.Step();
        jason.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        jason.GetComponentInChildren<InputDamage>().Hit(10, 1.7f);
        Assert.Equal("jasonBlood(Clone)", jason.GetComponentsInChildren<ParticleSystem>()[0].name);
        // Its head turns to the hit and the look-at weight has risen and begun to fall.
        Engine.Step(20);
        Assert.True(Host.Get<bool>(jason, "sign"));
    }

    [Fact]
    public void StompedZombieFallsUntilIdleAndARagdollZombieRebuildsItsJointsAtDeath()
    {
        Engine.Reset();
        playerController player = Host.Player();
        // The bones are built before the zombie's setup runs. With m_withoutRagdoll the first step
        // strips the spine's joint and rigidbody and disables its collider.
        GameObject spine = null;
        GameObject hipsBone = null;
        EnemyZombie zombie = Host.Enemy<EnemyZombie>(3, enemy =>
        {
            enemy.m_withoutRagdoll = true;
            enemy.m_ragdollMaterial = new PhysicMaterial();
            spine = Host.Make("spine", enemy.transform, 0, 1.3f);
            spine.AddComponent<BoxCollider>();
            spine.AddComponent<Rigidbody>().mass = 3;
            hipsBone = Host.Make("hips", enemy.transform, 0, 0.9f);
            hipsBone.AddComponent<BoxCollider>();
            Rigidbody hips = hipsBone.AddComponent<Rigidbody>();
            hips.mass = 5;
            spine.AddComponent<CharacterJoint>().connectedBody = hips;
        });
        Engine.Step();
        Assert.Null(spine.GetComponent<CharacterJoint>());
        Assert.Null(spine.GetComponent<Rigidbody>());
        Assert.False(spine.GetComponent<BoxCollider>().enabled);

        // m_fallDown sets fall and turns the capsule into a trigger. While the falling state plays
        // a touching player is ignored; only back in idle0 does the same touch set detected.
        zombie.m_fallDown = true;
        Engine.Step();
        Assert.True(Anim(zombie).GetBool("fall"));
        Assert.True(Body(zombie).isTrigger);
        Anim(zombie).Play("falling");
        zombie.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Engine.Step();
        Assert.False(Anim(zombie).GetBool("detected"));
        Anim(zombie).Play("idle0");
        Engine.Step();
        zombie.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.True(Anim(zombie).GetBool("detected"));

        // Two frames after death the object is still active, but its script and animator are off.
        // The spine's joint is rebuilt to the hips with the saved masses 3 and 5, projection on,
        // tag ragdoll and colliders enabled, and the CharacterJointDisabler removed.
        zombie.GetComponent<EnemyHealth>().addDamageForDie(Vector3.forward);
        Engine.Step(2);
        Assert.True(zombie.gameObject.activeSelf);
        Assert.False(zombie.enabled);
        Assert.False(Anim(zombie).enabled);
        CharacterJoint joint = spine.GetComponent<CharacterJoint>();
        Assert.Same(hipsBone.GetComponent<Rigidbody>(), joint.connectedBody);
        Assert.Equal(5, joint.connectedBody.mass);
        Assert.True(hipsBone.GetComponent<BoxCollider>().enabled);
        Assert.Equal(3, spine.GetComponent<Rigidbody>().mass);
        Assert.True(joint.enableProjection);
        Assert.Equal("ragdoll", spine.tag);
        Assert.True(spine.GetComponent<BoxCollider>().enabled);
        Assert.Null(spine.GetComponent<CharacterJointDisabler>());

        // A bone that saves its own rigidbody gets that mass back.
        GameObject arm = Host.Make("arm");
        arm.AddComponent<Rigidbody>().mass = 2;
        CharacterJoint armJoint = arm.AddComponent<CharacterJoint>();
        armJoint.connectedBody = hipsBone.GetComponent<Rigidbody>();
        CharacterJointDisabler armDisabler = arm.AddComponent<CharacterJointDisabler>();
        // With saveThisRigidBodyFlag the arm regains its mass of 2 when its rigidbody is recreated
        // after the joint is destroyed.
        armDisabler.saveThisRigidBodyFlag = true;
        armDisabler.CopyValuesAndDestroyJoint(armJoint);
        Engine.Step();
        armDisabler.CreateRigidBody();
        Assert.Equal(2, arm.GetComponent<Rigidbody>().mass);
    }

    static EnemyZombieExtrime Extreme(float x)
    {
        // One ground check is at the zombie's feet and one a unit ahead, both against the ground
        // layer with radius 0.2; the jumps asserted below depend on them.
        return Host.Enemy<EnemyZombieExtrime>(x, enemy =>
        {
            enemy.groundCheck = Host.Make("groundCheck", enemy.transform).transform;
            enemy.groundCheckBefore = Host.Make("groundCheckBefore", enemy.transform, 0, 0, 1).transform;
            enemy.groundLayer = 1 << Host.GroundLayer;
            enemy.groundCheckRadius = 0.2f;
        });
    }

    [Fact]
    public void ExtremeZombieChasesAndJumpsObstaclesAndGaps()
    {
        Engine.Reset();
        playerController player = Host.Player(110);
        // Chasing a player at 110 from 95, the zombie runs at +4; with nothing in its way it jumps
        // only past x = 98.5, rising at 2.
        EnemyZombieExtrime zombie = Extreme(95);
        Engine.Step();
        zombie.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Engine.Step();
        Assert.True(Anim(zombie).GetBool("detected"));
        StepUntil(() => Anim(zombie).GetBool("running"));
        Engine.Step();
        Assert.Equal(4f, Velocity(zombie).x);
        StepUntil(() => zombie.jumpingFlag);
        Assert.True(zombie.transform.position.x > 98.5f);
        Assert.Equal(2f, Velocity(zombie).y, 4);

        Engine.Reset();
        player = Host.Player(110);
        zombie = Extreme(97);
        // A ground-layer crate at x = 100.2 blocks the path; the jump now starts before x = 99.5
        // and with no x speed.
        GameObject crate = Host.Make("crate", null, 100.2f, 0.5f, Host.PlaneZ);
        crate.AddComponent<BoxCollider>();
        crate.layer = Host.GroundLayer;
        Engine.Step();
        zombie.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        StepUntil(() => zombie.jumpingFlag);
        Assert.True(zombie.transform.position.x < 99.5f);
        Assert.Equal(0f, Velocity(zombie).x, 4);
    }

    [Fact]
    public void JasonTwoChasesRunsAndAttacks()
    {
        Engine.Reset();
        playerController player = Host.Player();
        Jason2EnemyZombie zombie = Host.Enemy<Jason2EnemyZombie>(4);
        Engine.Step();
        zombie.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        // Same chase as the plain zombie: running at -4 after 60 frames, and 10 damage per
        // playerDamage.
        Engine.Step(60);
        Assert.True(Anim(zombie).GetBool("run"));
        Assert.Equal(-4f, Velocity(zombie).x);
        StepUntil(() => Anim(zombie).GetBool("Atack"));
        zombie.SendMessage("playerDamage");
        Assert.Equal(90, Health(player));
    }

    [Fact]
    public void ThrowerThrowsThreeCleaversThenRunsAndCleaversHurtOrTurnEnemies()
    {
        Engine.Reset();
        playerController player = Host.Player();
        GameObject cleaver = Projectile<cleverScript>("cleaver");
        ThrowZombie thrower = Host.Enemy<ThrowZombie>(6, enemy =>
        {
            enemy.m_cleaverRight = Held(enemy, "cleaverRight");
            enemy.m_cleverLeft = Held(enemy, "cleaverLeft");
            enemy.m_core = cleaver;
        });
        EnemyZombie other = Host.Enemy<EnemyZombie>(3);
        Engine.Step();
        thrower.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Engine.Step(10);
        Assert.True(Anim(thrower).GetBool("TrowState"));
        // Throws alternate right, left, right. The thrower stays still throughout, and each
        // cleaver leaves at -1.4 along x and records its thrower. After the third it leaves the
        // throw state and runs at -4.
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(0f, Velocity(thrower).x);
            thrower.SendMessage(i == 1 ? "ThrowBeginLeft" : "ThrowBeginRight");
            thrower.SendMessage(i == 1 ? "ThrowLeft" : "ThrowRight");
            Engine.Step();
        }
        cleverScript[] flying = Object.FindObjectsOfType<cleverScript>();
        Assert.Equal(3, flying.Length);
        Assert.Equal(-1.4f, Velocity(flying[0]).x, 4);
        Assert.Same(thrower, flying[0].m_throwZombie);
        Engine.Step();
        Assert.False(Anim(thrower).GetBool("TrowState"));
        Assert.Equal(-4f, Velocity(thrower).x);

        // A cleaver on the player does 10. One on another enemy's hit zone turns that enemy on the
        // thrower and sets m_enemyAggr. Both hits use up their cleavers, leaving one in flight.
        flying[0].SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        flying[1].SendMessage("OnTriggerEnter", other.GetComponentInChildren<InputDamage>().GetComponent<Collider>());
        Engine.Step();
        Assert.Equal(90, Health(player));
        Assert.Same(thrower.transform, other.detectedTarget);
        Assert.True(other.m_enemyAggr);
        Assert.Equal(1, Alive<cleverScript>());
    }

    [Fact]
    public void HammerIsThrownFromThreeToTenUnitsFetchedAndHurtsOthersButNeverItsThrower()
    {
        Engine.Reset();
        playerController player = Host.Player();
        HammerZombie thrower = Host.Enemy<HammerZombie>(2, enemy =>
        {
            enemy.m_hammerRight = Held(enemy, "hammerRight", 0);
            enemy.m_hammerRight.SetActive(true);
            enemy.m_core = Projectile<hummerScript>("hammer");
        });
        EnemyZombie other = Host.Enemy<EnemyZombie>(-3);
        Engine.Step();
        thrower.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        // Two units from the player it does not throw; moved to x = 5, it does.
        Engine.Step(3);
        Assert.False(Anim(thrower).GetBool("throwHammer"));
        thrower.transform.position = new Vector3(5, 0, Host.PlaneZ);
        Engine.Step();
        Assert.True(Anim(thrower).GetBool("throwHammer"));
        Anim(thrower).Play("ThrowHammer 1");
        // Two throw events in one state still yield a single hammer; the hand copy hides and the
        // hammer flies at -7.4.
        thrower.SendMessage("TrhowHammer");
        thrower.SendMessage("TrhowHammer");
        hummerScript flying = Assert.Single(Object.FindObjectsOfType<hummerScript>());
        Assert.False(thrower.m_hammerRight.activeSelf);
        Assert.Equal(-7.4f, Velocity(flying).x, 4);

        // For its first frames the hammer's box is a trigger and passes the player harmlessly.
        // Three frames later it is solid: a hit on the thrower's own zone changes nothing, while a
        // hit on the other zombie turns that zombie on the thrower.
        Engine.Step();
        Assert.True(flying.GetComponent<BoxCollider>().isTrigger);
        flying.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.Equal(100, Health(player));
        Engine.Step(3);
        Assert.False(flying.GetComponent<BoxCollider>().isTrigger);
        flying.SendMessage("OnTriggerEnter", thrower.GetComponentInChildren<InputDamage>().GetComponent<Collider>());
        Assert.Null(thrower.detectedTarget);
        flying.SendMessage("OnTriggerEnter", other.GetComponentInChildren<InputDamage>().GetComponent<Collider>());
        Assert.Same(thrower.transform, other.detectedTarget);

        // A stopped hammer 0.2 from the running thrower sets peek and stops running. The peek
        // event then destroys the hammer and restores the held one, setting hammerOnArm.
        flying.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Anim(thrower).Play("run");
        thrower.transform.position = flying.transform.position + new Vector3(0.2f, 0, 0);
        Engine.Step();
        Assert.True(Anim(thrower).GetBool("peek"));
        Assert.False(Host.Get<bool>(thrower, "running"));
        thrower.SendMessage("peek");
        Engine.Step();
        Assert.False(flying);
        Assert.True(thrower.m_hammerRight.activeSelf);
        Assert.True(Anim(thrower).GetBool("hammerOnArm"));

        Anim(thrower).Play("ThrowHammer 1");
        thrower.SendMessage("TrhowHammer");
        Engine.Step(4);
        // A throw that reaches the player by collision rather than trigger also does 10.
        Object.FindObjectOfType<hummerScript>().SendMessage("OnCollisionEnter", new Collision { collider = player.GetComponent<Collider>() });
        Assert.Equal(90, Health(player));

        // Turned on a rival while only its own body is in its sensor, it leaves the attack stance.
        Host.Set(thrower, "m_playerSensore", thrower.GetComponentsInChildren<InputDamage>()[1].transform);
        thrower.detectedTarget = other.transform;
        thrower.m_enemyAggr = true;
        Anim(thrower).Play("run");
        Anim(thrower).SetBool("beside", true);
        Engine.Step();
        Assert.False(Anim(thrower).GetBool("beside"));
    }

    [Fact]
    public void JasonChargesAfterTwoSecondsKillsOtherEnemiesInItsSensorAndAttacks()
    {
        Engine.Reset();
        playerController player = Host.Player();
        JasonZombie jason = Host.Enemy<JasonZombie>(20, enemy =>
        {
            enemy.name = "jason";
            // The mask covers the hit and enemy layers, so the charge registers other enemies'
            // zones.
            enemy.m_enemyLayer = (1 << Host.HitLayer) | (1 << Host.EnemyLayer);
        });
        EnemyZombie victim = Host.Enemy<EnemyZombie>(5);
        Engine.Step();
        jason.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        // After noticing it waits: still and not running at 90 frames, running at -5.5 by 110,
        // about two seconds at the step length these timings imply.
        Engine.Step(90);
        Assert.False(Anim(jason).GetBool("run"));
        Assert.Equal(0f, Velocity(jason).x);
        Engine.Step(20);
        Assert.True(Anim(jason).GetBool("run"));
        Assert.Equal(-5.5f, Velocity(jason).x);
        // The victim at x = 5 lies on the charge path toward the player, so it is hidden before
        // the attack starts.
        StepUntil(() => !victim.gameObject.activeSelf);
        StepUntil(() => Anim(jason).GetBool("Atack"));
        Assert.True(Anim(jason).GetBool("beside"));
        // Set against a rival with no rival target, it drops the aggression.
        jason.m_enemyAggr = true;
        Engine.Step();
        Assert.False(jason.m_enemyAggr);
    }

    [Fact]
    public void WitchFiresOneTracerFromEverySpawnPointAndHerJumpHitsEverythingInReach()
    {
        Engine.Reset();
        playerController player = Host.Player();
        GameObject tracer = Host.Prefab("tracer", typeof(Rigidbody));
        tracer.AddComponent<TracerScript>().despawnTime = 5;
        BruhaZombie witch = Host.Enemy<BruhaZombie>(3, enemy =>
        {
            enemy.name = "bruha";
            // Reach 4 puts the victim at 5, two units away, inside the jump; spawn points sit 1 to
            // 4 units up, and the tracer prefab's 5 s lifetime keeps every shot countable.
            enemy.m_radious = 4;
            enemy.tracer = tracer.GetComponent<Rigidbody>();
            enemy.m_witchBullets = new Transform[4];
            for (int i = 0; i < 4; i++)
            {
                enemy.m_witchBullets[i] = Host.Make("spawn" + i, enemy.transform, 0, 1 + i).transform;
            }
            enemy.m_cleaverRight = Held(enemy, "cleaverRight");
            enemy.m_cleverLeft = Held(enemy, "cleaverLeft");
            enemy.m_core = Projectile<cleverScript>("cleaver");
        });
        EnemyZombie victim = Host.Enemy<EnemyZombie>(5);
        Engine.Step();
        witch.SendMessage("ThrowBeginRight");
        witch.SendMessage("ThrowRight");
        witch.SendMessage("ThrowBeginLeft");
        witch.SendMessage("ThrowLeft");
        // Her cleavers record her as thrower, through the same field the plain thrower sets.
        Assert.All(Object.FindObjectsOfType<cleverScript>(), cleaver => Assert.Same(witch, cleaver.m_throwZombie));

        // The volley spreads over frames: one tracer after the first, all four five frames later,
        // the last from her starting pose moving at (0, 0, 32).
        witch.SendMessage("RangeAtackStart");
        Engine.Step();
        Assert.Equal(1, Alive<TracerScript>());
        Engine.Step(5);
        TracerScript[] shots = Object.FindObjectsOfType<TracerScript>();
        Assert.Equal(4, shots.Length);
        Assert.Equal(new Vector3(0, 0, 32), Velocity(shots[3]));

        witch.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        // The jump state hits everything in reach within two frames, the witch herself excepted.
        Anim(witch).Play("myJumpDistans");
        Engine.Step(2);
        Assert.False(player.gameObject.activeSelf);
        Assert.False(victim.gameObject.activeSelf);
        Assert.True(witch.gameObject.activeSelf);

        // Facing right, the volley flies along +x on the play plane.
        Anim(witch).Play("run");
        witch.transform.position = new Vector3(-3, 0, Host.PlaneZ);
        Engine.Step(10);
        witch.SendMessage("RangeAtackStart");
        Engine.Step(5);
        shots = Object.FindObjectsOfType<TracerScript>();
        Vector3 right = Velocity(shots[shots.Length - 1]);
        Assert.Equal(32f, right.x, 3);
        Assert.Equal(0f, right.z, 3);

        // Her next jump hurts the player again.
        playerController next = Host.Player(-3);
        Anim(witch).Play("myJumpDistans");
        Engine.Step();
        Assert.False(next.gameObject.activeSelf);
    }

    [Fact]
    public void HitIndexFollowsThePlayersSideAndTheAngleSector()
    {
        Engine.Reset();
        playerController player = Host.Player();
        EnemyZombie zombie = Host.Enemy<EnemyZombie>(2);
        InputDamage[] zones = zombie.GetComponentsInChildren<InputDamage>();
        Engine.Step();
        // Each cell is the hitIndex for a yaw sector (0, 90, 180, 270) and zone 0 or 1. The
        // right-side table is the left one shifted by two sectors, so a player on the other side
        // reads as a half turn.
        int[,] fromLeft = { { 4, 8 }, { 3, 6 }, { 1, 7 }, { 2, 5 } };
        int[,] fromRight = { { 1, 7 }, { 2, 5 }, { 4, 8 }, { 3, 6 } };
        foreach (bool left in new[] { true, false })
        {
            player.transform.position = new Vector3(left ? 0 : 4, 0, Host.PlaneZ);
            for (int sector = 0; sector < 4; sector++)
            {
                zombie.transform.rotation = Quaternion.Euler(0, sector * 90, 0);
                for (int part = 0; part < 2; part++)
                {
                    zones[part].Hit(10, 1);
                    Assert.Equal(left ? fromLeft[sector, part] : fromRight[sector, part], Anim(zombie).GetInteger("hitIndex"));
                }
            }
        }
        // After the loop the player is on the right and the yaw is 270; a hit on zone 2 then gives
        // 6 and sets RangeAtack.
        zones[2].Hit(10, 1);
        Assert.Equal(6, Anim(zombie).GetInteger("hitIndex"));
        Assert.True(Anim(zombie).GetBool("RangeAtack"));
    }

    [Fact]
    public void HitsScoreByZoneAndDeathRunsOnceHidingTheEnemyWithItsDrops()
    {
        Engine.Reset();
        saveDataObj progress = Host.Services();
        Host.Player();
        GameObject item = Host.Make("medkit");
        item.SetActive(false);
        EnemyZombie zombie = Host.Enemy<EnemyZombie>(3, enemy =>
        {
            EnemyHealth health = enemy.GetComponent<EnemyHealth>();
            health.m_ragDoll = Host.Prefab("zombieRagdoll");
            health.m_item = item;
            // Health 30 and damage 99 per hit: the first hit takes only 10 and earns 30 points,
            // and the next two bring health to 0 and the total to 60. Dying adds 30 once, and
            // re-enabling the dead zombie scores nothing more.
            health.CurHealth = 30;
        });
        EnemyHealth hp = zombie.GetComponent<EnemyHealth>();
        InputDamage[] zones = zombie.GetComponentsInChildren<InputDamage>();
        Engine.Step();
        zones[0].Hit(99, 1.6f);
        Assert.Equal(30, progress.m_points);
        Assert.Equal(20, hp.CurHealth);
        Assert.Equal("zombieHit", zombie.GetComponent<AudioSource>().clip.name);
        zones[1].Hit(99, 1.1f);
        zones[2].Hit(99, 0.4f);
        Assert.Equal(60, progress.m_points);
        Assert.Equal(0, hp.CurHealth);
        // Moved to 3.5 before death is processed. The drop and the ragdoll appear there, and the
        // hit zone's script and collider are switched off.
        zombie.transform.position = new Vector3(3.5f, 0, Host.PlaneZ);
        Engine.Step(3);
        Assert.False(zombie.gameObject.activeSelf);
        Assert.Equal(90, progress.m_points);
        Assert.False(zones[0].enabled);
        Assert.False(zones[0].GetComponent<Collider>().enabled);
        Assert.True(item.activeSelf);
        Assert.Equal(3.5f, item.transform.position.x);
        GameObject ragdoll = Host.Get<GameObject>(hp, "m_ragDoll");
        Assert.True(ragdoll.activeSelf);
        Assert.Equal(3.5f, ragdoll.transform.position.x);
        zombie.gameObject.SetActive(true);
        Engine.Step(3);
        Assert.Equal(90, progress.m_points);
    }

    [Fact]
    public void BarrelExplodesWhereItStandsWhenKilled()
    {
        Engine.Reset();
        Host.Bullets(bullets =>
        {
            bullets.m_barelExplosion = Host.Prefab("explosion");
            // Pool of one explosion. The barrel has only EnemyHealth, with the effect and
            // explosion flags set while inactive.
            bullets.m_barelListCount = 1;
        });
        GameObject barrel = Host.Make("barrel", null, 7, 0, Host.PlaneZ);
        barrel.SetActive(false);
        EnemyHealth health = barrel.AddComponent<EnemyHealth>();
        health.m_effectManagerFlag = true;
        health.m_explosionEffect = true;
        barrel.SetActive(true);
        Engine.Step();
        // On death the barrel hides and the single explosion copy appears at its x of 7.
        health.addDamageForDie(Vector3.up);
        Engine.Step();
        Assert.False(barrel.activeSelf);
        GameObject explosion = Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "explosion(Clone)").gameObject;
        Assert.Equal(7f, explosion.transform.position.x);
    }

    [Fact]
    public void BecomingVisibleWakesTheEnemyButNotARagdoll()
    {
        Engine.Reset();
        Host.Player();
        EnemyZombie zombie = Host.Enemy<EnemyZombie>(3);
        EnemyZombieExtrime extreme = Extreme(6);
        // Watchers sit under the enemies; OnBecameVisible turns back on what was switched off and
        // plays the grunt clip.
        visibleEnemy watcher = Host.Make("watcher", zombie.transform).AddComponent<visibleEnemy>();
        visibleEnemyExtreme extremeWatcher = Host.Make("watcher", extreme.transform).AddComponent<visibleEnemyExtreme>();
        Engine.Step();
        foreach (Behaviour part in new Behaviour[] { zombie, zombie.GetComponent<EnemyHealth>(), Anim(zombie), extreme, Anim(extreme) })
        {
            part.enabled = false;
        }
        Engine.Step();
        watcher.SendMessage("OnBecameVisible");
        extremeWatcher.SendMessage("OnBecameVisible");
        Assert.True(zombie.enabled && zombie.GetComponent<EnemyHealth>().enabled && Anim(zombie).enabled);
        Assert.True(extreme.enabled && Anim(extreme).enabled);
        Assert.Equal("grunt", zombie.GetComponent<AudioSource>().clip.name);
        Assert.Equal("grunt", extreme.GetComponent<AudioSource>().clip.name);

        // With m_activeRagdollFlag set, becoming visible leaves the zombie off and the watcher
        // disables itself.
        zombie.m_activeRagdollFlag = true;
        zombie.enabled = false;
        watcher.SendMessage("OnBecameVisible");
        Assert.False(zombie.enabled);
        Assert.False(watcher.enabled);
    }
}
