/*
 * Exercises the pooled hit effects, tracers, sounds and small behaviours of the game in a
 * simulated scene. Each test calls Engine.Reset first so objects from earlier tests cannot be
 * found. It then builds objects with Host, advances time with Engine.Step and checks positions,
 * velocities, active flags and clip names. Pool copies are located by the "(Clone)" suffix that
 * instantiation adds, so tests count how many copies a pool made instead of holding references.
 * The timings asserted agree with a step of a fiftieth of a second: a 0.5 s despawn is alive after
 * 25 steps and gone after 27.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Bullets and effects, and the small parts.
/// </summary>
public class EffectTests
{
    /// <summary>
    /// Matches only the exact name an instantiated copy gets, the prefab name plus "(Clone)", so
    /// the prefab itself is never counted; an empty list means no copy exists.
    /// </summary>
    static List<GameObject> Copies(string name)
    {
        List<GameObject> copies = new List<GameObject>();
        foreach (Transform transform in Object.FindObjectsOfType<Transform>())
        {
            if (transform.name == name + "(Clone)")
            {
                copies.Add(transform.gameObject);
            }
        }
        return copies;
    }

    [Fact]
    public void PoolsPlaceTheFirstFreeEffectAtTheHitAndFireTracersUntilFull()
    {
        Engine.Reset();
        bulletManager bullets = Host.Bullets(manager =>
        {
            manager.m_metallHitEffect = Host.Prefab("metall", typeof(ParticleSystem));
            // Pool size 2: the three hits below must reuse a slot rather than add a third copy.
            manager.m_metallEffectListCount = 2;
            manager.m_tracer = Host.Prefab("tracer", typeof(Rigidbody));
            manager.m_tracerCount = 1;
        });
        // No copy exists before the first hit, so the pool fills on demand.
        Assert.Empty(Copies("metall"));
        GameObject wall = Host.Make("wall", null, 3);
        wall.AddComponent<BoxCollider>();
        wall.tag = "metall";
        RaycastHit hit;
        // The ray from the origin along +x meets the unit box centred at x = 3 on its near face, x
        // = 2.5, with normal -x; that point and that normal are the position and forward expected
        // of the effect, which is also parented to the wall.
        Assert.True(Physics.Raycast(new Ray(Vector3.zero, Vector3.right), out hit, 10));
        for (int i = 0; i < 3; i++)
        {
            bullets.metallEffectInstance(hit);
        }
        List<GameObject> effects = Copies("metall");
        Assert.Equal(2, effects.Count);
        Assert.Equal(new Vector3(2.5f, 0, 0), effects[1].transform.position);
        Assert.Equal(new Vector3(-1, 0, 0), effects[1].transform.forward);
        Assert.Same(wall.transform, effects[1].transform.parent);

        // The muzzle at (1, 2, 0) turned 90° about y faces +x, so a tracer launched along its
        // forward at speed 60 gets velocity (60, 0, 0).
        Transform muzzle = Host.Make("muzzle", null, 1, 2).transform;
        muzzle.rotation = Quaternion.Euler(0, 90, 0);
        bullets.tracerInstantiate(muzzle);
        // The tracer pool holds one, so this second call must not add a copy.
        bullets.tracerInstantiate(muzzle);
        GameObject tracer = Assert.Single(Copies("tracer"));
        Assert.Equal(new Vector3(1, 2, 0), tracer.transform.position);
        Assert.Equal(new Vector3(60, 0, 0), tracer.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void SoundOffFlagSilencesEverySound()
    {
        Engine.Reset();
        bulletManager bullets = Host.Bullets();
        AudioSource audio = Host.Make("gun").AddComponent<AudioSource>();
        bullets.ShootSound(audio, 1);
        Assert.Equal("pistolShot", audio.clip.name);
        bullets.setSoundOffFlag(true);
        // The clip is cleared by hand so that any sound still played after the flag would show up
        // as a non-null clip.
        audio.clip = null;
        bullets.ShootSound(audio, 1);
        bullets.ShootSound(audio, 2);
        bullets.deathSounds(audio);
        bullets.axeAtackSound(audio);
        Assert.Null(audio.clip);
    }

    [Fact]
    public void TracersHurtThePlayerStopOnEnemiesOrGroundAndDespawn()
    {
        Engine.Reset();
        playerController player = Host.Player();
        EnemyZombie enemy = Host.Enemy<EnemyZombie>(4);
        GameObject bystander = Host.Make("crate");
        bystander.AddComponent<BoxCollider>();
        Engine.Step();
        Collider[] targets = { player.GetComponent<Collider>(), enemy.GetComponentInChildren<InputDamage>().GetComponent<Collider>(), Object.FindObjectOfType<BoxCollider>(), bystander.GetComponent<Collider>() };
        // Targets by index: 0 the player, 1 the enemy's hit zone, 2 the first BoxCollider in the
        // scene, 3 a crate. An enemy tracer survives only the crate; a player tracer is stopped
        // only by the enemy zone.
        for (int i = 0; i < targets.Length; i++)
        {
            TracerScript tracer = Host.Make("witchTracer").AddComponent<TracerScript>();
            tracer.despawnTime = 0.5f;
            tracer.SendMessage("OnTriggerEnter", targets[i]);
            Assert.Equal(i == 3, tracer.gameObject.activeSelf);
            tracerScriptPlayer shot = Host.Make("playerTracer").AddComponent<tracerScriptPlayer>();
            shot.SendMessage("OnTriggerEnter", targets[i]);
            Assert.Equal(i != 1, shot.gameObject.activeSelf);
        }
        // Only the enemy tracer that struck the player did damage, one 10-point hit; the player's
        // own tracer does not hurt the player.
        Assert.Equal(90, player.GetComponent<playerHealth>().currentHealth);

        TracerScript flying = Host.Make("witchTracer").AddComponent<TracerScript>();
        flying.despawnTime = 0.5f;
        tracerScriptPlayer playerShot = Host.Make("playerTracer").AddComponent<tracerScriptPlayer>();
        tracerScriptPlayer bouncing = Host.Make("playerTracer").AddComponent<tracerScriptPlayer>();
        // Any collision deactivates a player tracer at once.
        bouncing.SendMessage("OnCollisionEnter", new Collision());
        Assert.False(bouncing.gameObject.activeSelf);
        // With despawnTime 0.5 the enemy tracer outlives 25 steps and is destroyed by 27;
        // Assert.True on the object relies on Unity's check for destroyed objects.
        Engine.Step(25);
        Assert.True(flying);
        Engine.Step(2);
        Assert.False(flying);
        // The player tracer runs on its own lifetime: still active after 97 steps in all, inactive
        // after 107, about two seconds.
        Engine.Step(70);
        Assert.True(playerShot.gameObject.activeSelf);
        Engine.Step(10);
        Assert.False(playerShot.gameObject.activeSelf);
    }

    [Fact]
    public void PooledEffectStopsAfterASecondAndFreesItselfAfterTwo()
    {
        Engine.Reset();
        GameObject effect = Host.Make("effect");
        // Kept inactive while configured, so activating it starts the listed particles with
        // m_particleSystems already set.
        effect.SetActive(false);
        ParticleSystem particles = effect.AddComponent<ParticleSystem>();
        ParticleSystem flames = Host.Make("flames", effect.transform).AddComponent<ParticleSystem>();
        effect.AddComponent<effectScriptActive>().m_particleSystems = new[] { particles };
        effect.SetActive(true);
        Assert.True(particles.isPlaying);
        // Only the parent system is listed, yet the child flames stop too, at about one second;
        // about a second later the object turns itself off, and reactivating it plays again, which
        // is how a pool slot is reused.
        Engine.Step(50);
        Assert.True(particles.isPlaying);
        Assert.True(flames.isPlaying);
        Engine.Step(2);
        Assert.False(particles.isPlaying);
        Assert.False(flames.isPlaying);
        Assert.True(effect.activeSelf);
        Engine.Step(50);
        Assert.False(effect.activeSelf);
        effect.SetActive(true);
        Assert.True(particles.isPlaying);
    }

    [Fact]
    public void RagdollPlaysADeathSoundWhenShown()
    {
        Engine.Reset();
        Host.Bullets();
        GameObject ragdoll = Host.Make("playerRagdoll");
        ragdoll.SetActive(false);
        AudioSource audio = ragdoll.AddComponent<AudioSource>();
        ragdoll.AddComponent<playerRagDollSound>();
        // The clip is expected once the ragdoll is activated, because the component was added
        // while it was inactive.
        ragdoll.SetActive(true);
        Assert.Equal("death", audio.clip.name);
    }

    [Fact]
    public void HeldFireShootsAtMostEveryHundredFiftyMilliseconds()
    {
        Engine.Reset();
        playerController player = Host.Player();
        // Fire1 held for 20 steps is 0.4 s: shots at 0, 0.15 and 0.30 s make three, and the next
        // would be due at 0.45 s.
        FireBullet gun = Host.Make("gun", player.shoulderTrans).AddComponent<FireBullet>();
        gun.projectile = Host.Prefab("bullet");
        Input.SetAxis("Fire1", 1);
        Engine.Step(20);
        List<GameObject> bullets = Copies("bullet");
        Assert.Equal(3, bullets.Count);
        Assert.Equal(90f, bullets[0].transform.eulerAngles.y, 3);
    }

    [Fact]
    public void ClickSpawnsATracerAlongTheShootersRight()
    {
        Engine.Reset();
        ShootScript shooter = Host.Make("shooter").AddComponent<ShootScript>();
        // Turned 90° about y, the shooter's right is (0, 0, -1); the tracer appears 0.2 along it
        // from the spawn at (1, 2, 0) and moves at tracerSpeed 10 along it.
        shooter.transform.rotation = Quaternion.Euler(0, 90, 0);
        shooter.tracer = Host.Prefab("tracer", typeof(Rigidbody)).GetComponent<Rigidbody>();
        shooter.tracerSpawnPoint = Host.Make("spawn", null, 1, 2).transform;
        shooter.tracerSpeed = 10;
        Input.SetMouseButtonDown(0);
        Engine.Step();
        Engine.Step();
        GameObject tracer = Assert.Single(Copies("tracer"));
        Assert.Equal(new Vector3(1, 2, -0.2f), tracer.transform.position);
        Assert.Equal(new Vector3(0, 0, -10), tracer.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void ParticlesPutOutTheFireTheyHit()
    {
        Engine.Reset();
        GameObject fire = Host.Make("fire");
        fire.AddComponent<BoxCollider>();
        fire.AddComponent<ExtinguishableFire>();
        fire.AddComponent<ParticleSystem>();
        Host.Make("flames", fire.transform).AddComponent<ParticleSystem>();
        fire.GetComponent<ParticleSystem>().Play();
        GameObject hose = Host.Make("hose");
        hose.AddComponent<ParticleSystem>();
        hose.AddComponent<ParticleCollision>();
        Engine.Step();
        // Every particle system under the fire, the child flames included, must stop after this
        // one collision.
        hose.SendMessage("OnParticleCollision", fire);
        foreach (ParticleSystem particles in fire.GetComponentsInChildren<ParticleSystem>())
        {
            Assert.False(particles.isPlaying);
        }
    }

    [Fact]
    public void ShoulderAimsAtTheMousesHitPointAndTouchPadsAreShown()
    {
        Engine.Reset();
        GameObject camera = Host.Make("camera", null, 0, 1, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Host.Make("wall", null, 0, 0, 5).AddComponent<BoxCollider>().size = new Vector3(40, 40, 1);
        LookAt aim = Host.Make("player").AddComponent<LookAt>();
        aim.shoulderTrans = Host.Make("shoulder", aim.transform, 0, 1).transform;
        Input.mousePosition = new Vector3(3, 1, 0);
        Engine.Step();
        Assert.Equal(new Vector3(3, 2, 0), aim.lookPos);
        Assert.True(aim.shoulderTrans.forward.x > 0.9f);
        // A pointer this far to the side leaves lookPos at its previous value.
        Input.mousePosition = new Vector3(30, 1, 0);
        Engine.Step();
        Assert.Equal(new Vector3(3, 2, 0), aim.lookPos);

        InfoTouches info = Host.Make("info").AddComponent<InfoTouches>();
        info.leftText = Host.Make("left").AddComponent<Text>();
        info.rightText = Host.Make("right").AddComponent<Text>();
        info.leftController = Host.Make("leftPad").AddComponent<SimpleTouchController>();
        info.rightController = Host.Make("rightPad").AddComponent<SimpleTouchController>();
        // Only the right pad moves; the left reads zero, and values print without trailing zeros,
        // as 0.5 and -1.
        info.rightController.SetTouchPosition(new Vector2(0.5f, -1));
        Engine.Step();
        Assert.Equal("Left Touch:\nx: 0\ny: 0", info.leftText.text);
        Assert.Equal("Right Touch:\nx: 0.5\ny: -1", info.rightText.text);
    }

    [Fact]
    public void SmallPartsPushSpinHideOnNaNAndDrawTheirLine()
    {
        Engine.Reset();
        // After ten steps the body moves at 1 along x and m_forceFlag is cleared; a force repeated
        // every step would keep raising that speed, so the push acts once.
        addforceme push = Host.Make("crate").AddComponent<addforceme>();
        Rigidbody body = push.gameObject.AddComponent<Rigidbody>();
        push.m_forcePower = 50;
        push.m_directionX = 1;
        push.m_forceFlag = true;
        biohazardScript spinner = Host.Make("biohazard").AddComponent<biohazardScript>();
        GameObject parent = Host.Make("enemy");
        testOfNan nan = Host.Make("bone", parent.transform).AddComponent<testOfNan>();
        nan.m_parent = parent;
        Engine.Step(10);
        Assert.Equal(new Vector3(1, 0, 0), body.velocity);
        Assert.False(push.m_forceFlag);
        // 10° after ten steps: the spinner turns 1° per step about z.
        Assert.Equal(10f, spinner.transform.eulerAngles.z, 3);
        Assert.True(parent.activeSelf);
        // A NaN coordinate on the bone hides its m_parent on the next step.
        nan.transform.position = new Vector3(float.NaN, 0, 0);
        Engine.Step();
        Assert.False(parent.activeSelf);

        foreach (bool hitFlag in new[] { false, true })
        {
            GameObject line = Host.Make("line", null, 1, 2);
            // Inactive while configured, so the line is drawn on activation using hitFlag and
            // distance.
            line.SetActive(false);
            line.transform.rotation = Quaternion.Euler(0, 90, 0);
            LineRenderer renderer = line.AddComponent<LineRenderer>();
            shootBullet shot = line.AddComponent<shootBullet>();
            shot.hitFlag = hitFlag;
            shot.distance = 3;
            line.SetActive(true);
            Assert.Equal(new Vector3(1, 2, 0), renderer.GetPosition(0));
            // The line starts at the object (1, 2, 0), which faces +x; with hitFlag it ends
            // distance 3 along, at x = 4, otherwise ten units out, at x = 11.
            Assert.Equal(new Vector3(hitFlag ? 4 : 11, 2, 0), renderer.GetPosition(1));
        }
    }

    [Fact]
    public void InterpolationsEaseInAndOut()
    {
        // Both libraries must agree. AccelDecel at 0.25 gives 1.4645 of 10, matching (1 -
        // cos(π·0.25)) / 2, a cosine ease through the midpoint at 0.5; Acceleration's fractions
        // 0.25 and 0.0625 at t = 0.5 match t raised to twice the last argument.
        Vector3 start = new Vector3(0, 0, 0);
        Vector3 end = new Vector3(10, 20, -10);
        Assert.Equal(new Vector3(5, 10, -5), InterpolationLibrary.AccelDecelInterpolation(start, end, 0.5f));
        Assert.Equal(new Vector3(5, 10, -5), InterpolationLibrary1.AccelDecelInterpolation(start, end, 0.5f));
        Assert.Equal(1.4645f, InterpolationLibrary.AccelDecelInterpolation(start, end, 0.25f).x, 3);
        Assert.Equal(1.4645f, InterpolationLibrary1.AccelDecelInterpolation(start, end, 0.25f).x, 3);
        Assert.Equal(new Vector3(2.5f, 5, -2.5f), InterpolationLibrary.AccelerationInterpolation(start, end, 0.5f, 1));
        Assert.Equal(new Vector3(2.5f, 5, -2.5f), InterpolationLibrary1.AccelerationInterpolation(start, end, 0.5f, 1));
        Assert.Equal(new Vector3(0.625f, 1.25f, -0.625f), InterpolationLibrary.AccelerationInterpolation(start, end, 0.5f, 2));
        Assert.Equal(new Vector3(0.625f, 1.25f, -0.625f), InterpolationLibrary1.AccelerationInterpolation(start, end, 0.5f, 2));
    }
}
