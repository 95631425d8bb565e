/*
 * Plays the main level by setting virtual stick axes and running frames or timed waits, then
 * checks positions, health, animator state, shown objects and the printed sound and vibration
 * lines. Most tests load 001_Main directly, and one reaches it through the menu. An axis held for
 * a single frame gives one shot, and Game.Printed is drained before any check that counts lines.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class PlayTests
{
    static Transform Player => GameManager.Instance.Player.transform;
    static PlayerHealth Health => PlayerHealth.instance;

    [Fact]
    public void ChosenCharacterSpawnsAloneHoldingTheChosenWeapon()
    {
        // With Character2 and Weapon3 owned and the tutorial done, play loads the main level. Only
        // the chosen body in Players is active; its child 0 holds the weapons, of which slot 3 is
        // the one shown.
        Game.Start("MainMenu", ("Character2", 1), ("Weapon3", 1), (GameConstants.tutorial, 1));
        var menu = MenuManager.instance;
        menu.goToCharacterSelection();
        menu.CharacterSelection.GetComponent<CharacterSelection>().onPrevious();
        menu.CharacterSelection.GetComponent<CharacterSelection>().onPrevious();
        menu.CharacterSelection.GetComponent<CharacterSelection>().onClickWeapon();
        menu.WeaponSelection.GetComponent<WeaponSelection>().onClickGunButton(3);
        menu.WeaponSelection.GetComponent<WeaponSelection>().onPlay();
        Engine.Wait(0.04f);

        var controller = Game.Get<PlayerController>();
        Assert.Same(controller.gameObject, GameManager.Instance.Player);
        Assert.Equal(new[] { false, false, true, false }, controller.Players.Select(p => p.activeSelf));
        Transform weapons = controller.Players[2].transform.GetChild(0);
        Assert.True(weapons.GetChild(3).gameObject.activeSelf && !weapons.GetChild(0).gameObject.activeSelf);

        controller.SwitchPlayer(1);
        Assert.True(controller.Players[1].activeSelf && !controller.Players[2].activeSelf);
    }

    [Fact]
    public void MoveStickTurnsAndMovesThePlayerAtItsSpeed()
    {
        Game.Start("001_Main");
        var animator = Game.Get<PlayerAnimationController>().getAnimator();
        // One second at full Horizontal ends at x = 5, a speed of 5 units per second; Move is 1
        // while moving and 0 a frame after release.
        CrossPlatformInputManager.SetAxis("Horizontal", 1);
        Engine.Wait(1);
        Assert.Equal(new Vector3(5, 0, 0), Player.position);
        Assert.Equal(Vector3.right, Player.forward);
        Assert.Equal(1, animator.integers["Move"]);

        CrossPlatformInputManager.SetAxis("Horizontal", 0);
        Engine.Frame();
        Assert.Equal(0, animator.integers["Move"]);
    }

    [Fact]
    public void AimStickTurnsThePlayerAndFiresAtTheWeaponsRate()
    {
        Game.Start("001_Main");
        // The aim axes are H and V. H = -1 faces the player along -x and fires, lighting
        // m_gunLight for one frame only; four PlayerShot lines have printed by the end of the
        // wait.
        CrossPlatformInputManager.SetAxis("H", -1);
        Engine.Frame();
        Assert.Equal(new Vector3(-1, 0, 0), Player.forward);
        Assert.True(Game.Shown("m_gunLight") && Game.Get<PlayerShooting>().m_gunParticles.isPlaying);
        Engine.Frame();
        Assert.False(Game.Shown("m_gunLight"));

        Engine.Wait(0.98f);
        Assert.Equal(4, Game.Count(Game.Printed(), "Player plays PlayerShot"));
    }

    [Fact]
    public void NoShotsWhilePausedOrDead()
    {
        Game.Start("001_Main");
        // Neither a time scale of 0 nor isDead lets the held stick fire.
        CrossPlatformInputManager.SetAxis("H", 1);
        Time.timeScale = 0;
        Engine.Wait(0.5f);
        Time.timeScale = 1;
        Health.isDead = true;
        Engine.Wait(0.5f);
        Assert.DoesNotContain("PlayerShot", Game.Printed());
        Assert.Null(Game.Obj("Bullet0(Clone)"));
    }

    [Fact]
    public void BulletsFlyAlongTheMuzzleAndVanishAfterTheirLifetime()
    {
        Game.Start("001_Main");
        // 10 units in 0.5 s is 20 units per second along +x; the bullet still exists 0.98 s after
        // the firing frame and is gone one step later.
        CrossPlatformInputManager.SetAxis("H", 1);
        Engine.Frame();
        CrossPlatformInputManager.SetAxis("H", 0);
        var bullet = Game.Obj("Bullet0(Clone)");
        Vector3 start = bullet.transform.position;

        Engine.Wait(0.5f);
        Assert.Equal(start + new Vector3(10, 0, 0), bullet.transform.position);
        Engine.Wait(0.48f);
        Assert.True(bullet);
        Engine.Wait(Engine.Step);
        Assert.False(bullet);
    }

    [Fact]
    public void BulletsPassThePlayerAndCoinsHitEnemiesAndExplodeOnAnythingElse()
    {
        Game.Start("001_Main");
        var enemy = Game.Get<EnemyController>();
        // A +z shot passes the coin at z = 4 and hits the enemy, leaving it at 20 health with no
        // explosion; the diagonal shot toward -x and -z explodes, and its bullet is removed.
        var coin = Object.Instantiate(enemy.Coin, new Vector3(0, 0, 4), Quaternion.identity);
        CrossPlatformInputManager.SetAxis("V", 1);
        Engine.Frame();
        CrossPlatformInputManager.SetAxis("V", 0);
        Engine.Wait(0.6f);
        Assert.Equal(20, enemy.m_health);
        Assert.True(coin);
        Assert.Null(Game.Obj("Explosion(Clone)"));

        CrossPlatformInputManager.SetAxis("H", -1);
        CrossPlatformInputManager.SetAxis("V", -1);
        Engine.Frame();
        CrossPlatformInputManager.SetAxis("H", 0);
        CrossPlatformInputManager.SetAxis("V", 0);
        Engine.Wait(0.5f);
        Assert.NotNull(Game.Obj("Explosion(Clone)"));
        Assert.Null(Game.Obj("Bullet0(Clone)"));
    }

    [Fact]
    public void EnemiesChaseTheirTargetAndIdleWithinStoppingDistance()
    {
        Game.Start("001_Main");
        // After six seconds every active enemy is within its stopping distance of the player,
        // stopped and Idle. A new target ten units away restarts Move, turns the enemy toward it
        // on the next frame and is reached within four seconds.
        Engine.Wait(6);
        foreach (var enemy in Game.All<EnemyAICharacterControl>())
        {
            Assert.True(Game.Distance(enemy, Player) < enemy.agent.stoppingDistance);
            Assert.True(enemy.agent.isStopped);
            Assert.Equal("Idle", enemy.GetComponent<Animator>().playing);
        }

        var chaser = Game.All<EnemyAICharacterControl>()[0];
        var target = new GameObject("Target");
        target.transform.position = new Vector3(10, 0, 0);
        chaser.SetTarget(target.transform);
        Engine.Frame();
        Assert.Equal("Move", chaser.GetComponent<Animator>().playing);
        Assert.Equal((target.transform.position - chaser.transform.position).normalized, chaser.transform.forward);
        Engine.Wait(4);
        Assert.True(Game.Distance(chaser, target.transform) < chaser.agent.stoppingDistance);
    }

    [Fact]
    public void HitsFlashTheEnemyAndTheKillingHitEndsItOnce()
    {
        Game.Start("001_Main");
        var enemy = Game.Get<EnemyController>();
        // A hit clears the body texture as a flash, which is restored within 0.06 s. Extra hits
        // end the enemy only once: health stays 0, and the vibrate and EnemyDeath lines each print
        // once. The camera leaves (0, 15, -8) on the next frame and is back there when the enemy
        // has gone two seconds later.
        enemy.TakeDamage(10);
        Assert.Null(enemy.bodyMesh.materials[0].mainTexture);
        Engine.Wait(0.06f);
        Assert.NotNull(enemy.bodyMesh.materials[0].mainTexture);
        Game.Printed();

        enemy.TakeDamage(20);
        enemy.TakeDamage(20);
        Assert.Equal((true, 0), (enemy.isDead, enemy.m_health));
        Assert.Equal("Dead", enemy.GetComponent<Animator>().playing);
        Assert.NotNull(Game.Obj("m_explosionParticle(Clone)"));
        Assert.NotNull(Game.Obj("Coin(Clone)"));
        string printed = Game.Printed();
        Assert.Equal(1, Game.Count(printed, "[vibrate]"));
        Assert.Equal(1, Game.Count(printed, "plays EnemyDeath"));
        Engine.Frame();
        Assert.NotEqual(new Vector3(0, 15, -8), Game.Obj("Camera").transform.position);
        Engine.Wait(2);
        Assert.False(enemy);
        Assert.Equal(new Vector3(0, 15, -8), Game.Obj("Camera").transform.position);

        // The Vibration pref is read at the kill, so a value of 0 prints no vibrate line.
        PlayerPrefs.SetInt(GameConstants.Vibration, 0);
        Game.Get<EnemyController>().TakeDamage(30);
        Assert.DoesNotContain("[vibrate]", Game.Printed());
    }

    [Fact]
    public void TheLastDeathOfAWaveSpawnsTheNext()
    {
        Game.Start("001_Main");
        // Dead enemies still count while their objects remain, so two deaths still leave three;
        // the third death of the wave brings three living ones.
        var wave = Game.All<EnemyController>();
        Assert.Equal(3, wave.Length);
        wave[0].TakeDamage(30);
        wave[1].TakeDamage(30);
        Assert.Equal(3, Game.All<EnemyController>().Length);
        wave[2].TakeDamage(30);
        Assert.Equal(3, Game.All<EnemyController>().Count(e => !e.isDead));
    }

    [Fact]
    public void WalkingOntoACoinSavesItWithASound()
    {
        Game.Start("001_Main", (GameConstants.Coins, 4));
        // The coin turns from the first frame; walking onto it picks it up, raising the seeded 4
        // coins to 5 and playing the coin sound.
        var coin = Object.Instantiate(Game.Get<EnemyController>().Coin, new Vector3(0, 0, 3), Quaternion.identity);
        Engine.Frame();
        Assert.NotEqual(Vector3.forward, coin.transform.forward);

        CrossPlatformInputManager.SetAxis("Vertical", 1);
        Engine.Wait(0.5f);
        Assert.False(coin);
        Assert.Equal(5, PlayerPrefs.GetInt(GameConstants.Coins));
        Assert.Contains("miscSource plays CoinSound", Game.Printed());
    }

    [Fact]
    public void HealthKitFillsHealthWithASoundAndGoes()
    {
        Game.Start("001_Main");
        var kit = Game.Obj("HealthKit");
        Engine.Frame();
        Assert.NotEqual(Vector3.forward, kit.transform.forward);
        // From 40 health, standing on the kit refills to 100 (a slider value of 1), plays the heal
        // sound and removes the kit.
        Health.m_health = 40;

        Player.position = kit.transform.position;
        Engine.Wait(0.04f);
        Assert.Equal(100, Health.m_health);
        Assert.Equal(1, Health.m_healthBar.value);
        Assert.Contains("miscSource plays HealSound", Game.Printed());
        Assert.False(kit);
    }

    [Fact]
    public void DamageLightsTheFlameAndBurnsUntilPutOut()
    {
        Game.Start("001_Main");
        // 30 damage leaves 70 and a slider of 0.7, which is health over 100. The first hit lights
        // the flame and plays PlayerHit0, and the next hit doesn't replay it. Burning takes health
        // from 60 to 59.9 in a second and stops once put out, with smoke replacing the flame.
        Health.TakeDamage(30);
        Assert.Equal((70, 0.7f), (Health.m_health, Health.m_healthBar.value));
        Assert.True(Game.Shown("flame") && !Game.Shown("smoke"));
        Assert.Contains("Player plays PlayerHit0", Game.Printed());
        Health.TakeDamage(10);
        Assert.DoesNotContain("PlayerHit0", Game.Printed());

        Engine.Wait(1);
        Assert.Equal(59.9f, Health.m_health, 3);
        Health.deactivateBurning();
        Engine.Wait(1);
        Assert.Equal(59.9f, Health.m_health, 3);
        Assert.True(Game.Shown("smoke") && !Game.Shown("flame"));
    }

    [Fact]
    public void DeathSlowsTimeShowsGameOverAndReviveRestores()
    {
        Game.Start("001_Main");
        var animator = Game.Get<PlayerAnimationController>().getAnimator();
        // A lethal hit sets isDead, shows death particles, puts out the flame, halves the time
        // scale, sets the isDead trigger and vibrates; later hits keep health at 0. The game over
        // panel shows a frame later without setting GameOver. RevivePlayer restores health, slider
        // and time scale, hides the panel and clears the triggers, and no burning resumes
        // afterwards.
        Health.TakeDamage(100);
        Assert.True(Health.isDead && Game.Shown("DeathParticles") && !Game.Shown("flame"));
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Contains("isDead", animator.triggers);
        Assert.Contains("[vibrate]", Game.Printed());
        Health.TakeDamage(10);
        Assert.Equal(0, Health.m_health);

        Engine.Frame();
        Assert.True(Game.Shown("GOpanel"));
        Assert.False(GameConstants.GameOver);
        Assert.NotEqual(new Vector3(0, 15, -8), Game.Obj("Camera").transform.position);
        Engine.Wait(4);
        Assert.False(Game.Shown("DeathParticles"));

        Health.RevivePlayer();
        Assert.False(Health.isDead || Game.Shown("GOpanel"));
        Assert.Equal((100, 1, 1), (Health.m_health, Health.m_healthBar.value, Time.timeScale));
        Assert.Empty(animator.triggers);
        Engine.Wait(1);
        Assert.Equal(100, Health.m_health);
    }
}
