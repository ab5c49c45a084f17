using CnControls;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs P1 to P14: the player, its weapons and its HUD.
/// </summary>
public class PlayerTests
{
    [Fact]
    public void HandsReachForTheAimPointOnlyWhileStanding()
    {
        Engine.Reset();
        playerController player = Host.Player();
        Animator animator = player.GetComponent<Animator>();
        Engine.Step(2);
        Assert.Equal(1f, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
        Assert.Equal(1f, animator.GetIKPositionWeight(AvatarIKGoal.LeftHand));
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
        player.SendMessage("shoot_Desert");
        Assert.Equal(90, enemy.CurHealth);
        Engine.Step();
        Assert.Equal(6, player.GetComponent<Animator>().GetInteger("buletcount"));
    }

    [Fact]
    public void ReloadEventsPlayTheRifleSoundsAndRefill()
    {
        Engine.Reset();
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
        Assert.Equal(90, enemy.CurHealth);
        Assert.Equal("axeHit", player.m_fireAxe.GetComponent<AudioSource>().clip.name);
        player.SendMessage("AxeAtackFalse");
        player.SendMessage("AxeAtackTrue");
        Engine.Step();
        Assert.Equal(80, enemy.CurHealth);
    }
}
