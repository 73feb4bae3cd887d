/*
 * Plays each part of the game end to end. Every fact restarts a scene by build index through
 * Play.Start, which also resets the static player HP to 2000 and turns both powers off. It then
 * types key, wait and click commands through Play.Do. The checks read component fields, the active
 * scene name and how often a log line was shown. Positions are set by tag with Play.Put, so a
 * check can start from a chosen spot without a walk there.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job of the game, played as the start joins the scripts.
/// </summary>
public class JobTests
{
    [Fact]
    public void MenuButtonsLoadScenesMuteAndQuit()
    {
        Play.Start(0);
        Play.Do("click Mute");
        Assert.True(AudioListener.pause);
        // The second Mute click clears pause again, so the button toggles pause rather than
        // setting it.
        Play.Do("click Mute", "click Manual");
        Assert.False(AudioListener.pause);
        Assert.Equal("Instructions", Play.Scene);
        Play.Do("click MainMenu");
        Assert.Equal("MainMenu", Play.Scene);
        Play.Do("click Play");
        Assert.Equal("Level1", Play.Scene);
        // A fresh start at index 0 brings the menu back, and Quit is seen through the flag that
        // the stub Application.Quit raises.
        Play.Start(0);
        Play.Do("click Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ArrowKeysWalkAndFlip()
    {
        Play.Start(1);
        Play.Do("wait 5", "right 5");
        var rb = Play.Player.GetComponent<Rigidbody2D>();
        // GetAxisRaw gives 1 for the right arrow alone, so an x velocity of exactly 7 means 7 per
        // unit of axis; the left arrow then gives -7.
        Assert.Equal(7, rb.velocity.x);
        Assert.True(Play.Player.transform.position.x > 0.5f);
        Assert.True(Play.Player.anim.GetBool("iswalking"));
        Play.Do("left 2");
        Assert.Equal(-7, rb.velocity.x);
        Assert.Equal(-1, Play.Player.transform.localScale.x);
        Play.Do("wait");
        Assert.False(Play.Player.anim.GetBool("iswalking"));
    }

    [Fact]
    public void SpaceJumpsOnlyFromTheGround()
    {
        Play.Start(1);
        Play.Do("wait 5", "space");
        var rb = Play.Player.GetComponent<Rigidbody2D>();
        Assert.Equal(7, rb.velocity.y);
        Assert.False(Play.Player.GroundTouched);
        Play.Do("wait 10", "space");
        // A second jump would set velocity.y back to 7, so a value under 6 ten waits later shows
        // the press in the air was ignored while gravity kept slowing the rise.
        Assert.True(rb.velocity.y < 6);
        Play.Do("wait 100");
        Assert.True(Play.Player.GroundTouched);
        Assert.Equal(0.5f, Play.Player.transform.position.y, 3);
    }

    [Fact]
    public void ShiftDashesThenCoolsDown()
    {
        Play.Start(1);
        Play.Do("wait 5", "shift");
        var rb = Play.Player.GetComponent<Rigidbody2D>();
        Assert.Equal(0, rb.gravityScale);
        Assert.Equal(24, rb.velocity.x);
        Assert.True(Play.Player.GetComponent<TrailRenderer>().emitting);
        Play.Do("wait 10");
        Assert.Equal(1, rb.gravityScale);
        Assert.False(Play.Player.GetComponent<TrailRenderer>().emitting);
        // Pressed again at once, shift must not start a dash while the cooldown runs; after 40
        // more waits candash is set again.
        Play.Do("shift");
        Assert.False(Play.Player.isdashing);
        Play.Do("wait 40");
        Assert.True(Play.Player.candash);
    }

    [Fact]
    public void EscapePausesUntilResume()
    {
        Play.Start(1);
        Play.Do("wait 5", "esc");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Player.pmenu.activeSelf);
        Vector3 before = Play.Player.transform.position;
        Play.Do("right 20");
        // Exact equality: twenty steps with the right arrow held must not move the player at all
        // while timeScale is 0.
        Assert.Equal(before, Play.Player.transform.position);
        Play.Do("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Player.pmenu.activeSelf);
        Play.Do("right 5");
        Assert.NotEqual(before, Play.Player.transform.position);
    }

    [Fact]
    public void PickupsPowerUpAndHealWhileSpikesHurt()
    {
        Play.Start(1);
        Object.Instantiate(GameObject.FindWithTag("Health"), new Vector3(13, 0.25f, 0), Quaternion.identity);
        Play.Do("right 30");
        var hp = Play.One<PlayerHP>();
        // 200 below the 2000 that Play.Start sets, so the first 30 steps right cost exactly that
        // much.
        Assert.Equal(1800, hp.HP);
        Play.Do("space+right 12", "right 130");
        Assert.Equal(2000, hp.HP);
        Assert.True(Player_Movement.fpenabled && Player_Movement.spenabled && Play.Player.UseSp);
        // Exactly four "sound life" lines are expected. FindWithTag returns any one object still
        // tagged, so a null for all three tags means every pickup, the added copy too, is gone.
        Assert.Equal(4, Play.Lines("Player: sound life"));
        Assert.Null(GameObject.FindWithTag("Health") ?? GameObject.FindWithTag("FirePower") ?? GameObject.FindWithTag("StonePower"));
    }

    [Fact]
    public void CShowsTheNextPowerWhileHeld()
    {
        Play.Start(1);
        Play.Do("wait 5", "c");
        Assert.True(Play.Player.UseFp);
        // The indicator appears at the player's PowerSwitch point and is gone after the next wait.
        Assert.Equal(Play.Player.PowerSwitch.position, GameObject.FindWithTag("WpSwitch").transform.position);
        Play.Do("wait");
        Assert.Null(GameObject.FindWithTag("WpSwitch"));
    }

    [Fact]
    public void XFiresTheSelectedPower()
    {
        Play.Start(1);
        Play.Put("Player", 28);
        var dragon = GameObject.FindWithTag("Dragon").GetComponent<EnemyHP>();
        Play.Do("x", "wait 10");
        // The dragon starts at 5000, as EnemiesShowTheirBarAndDie shows, so 3000 means the water
        // shot took 2000.
        Assert.Equal(3000, dragon.HP);
        // Setting the statics enables both powers without the pickups, so C moves to fire and then
        // to stone.
        Player_Movement.fpenabled = Player_Movement.spenabled = true;
        Play.Do("c", "x", "wait 10");
        Assert.Equal(2750, dragon.HP);
        Play.Do("c", "x", "wait 10");
        // Fire took 250 (3000 - 250 = 2750); stone takes 5100 and HP is not clamped: 2750 - 5100 =
        // -2350.
        Assert.Equal(2750 - 5100, dragon.HP);
    }

    [Fact]
    public void HitsHurtKnockBackShowTheBarAndEndTheGame()
    {
        Play.Start(1);
        Play.Do("wait 5");
        var hp = Play.One<PlayerHP>();
        Slider bar = Play.Named("Slider").GetComponent<Slider>();
        Assert.False(bar.gameObject.activeSelf);
        hp.Hit(500);
        Assert.Equal(1500, hp.HP);
        Assert.Equal(new Vector2(5, 5), Play.Player.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(1, Play.Lines("Player: animation Player_Damage"));
        Assert.Equal(1, Play.Lines("Player: sound damage"));
        Assert.True(bar.gameObject.activeSelf);
        // Green 0.75 matches the HP left as a fraction: 1500 / 2000 = 0.75.
        Assert.Equal(0.75f, bar.fillRect.GetComponent<Image>().color.g, 3);
        Play.Do("wait 51");
        // 51 waits outlast the hit immunity, which still holds after 49 in RuleTests. 1501 then
        // takes HP to -1, below zero, which ends the game, while exactly 0 would not.
        hp.Hit(1501);
        Play.Do("wait");
        Assert.Equal("GameOver", Play.Scene);
    }

    [Fact]
    public void EndsOfTheLevelLoadTheNextAndCarryHP()
    {
        Play.Start(1);
        Play.Do("wait 5");
        Play.One<PlayerHP>().Hit(266);
        Play.Put("Player", 70);
        Play.Do("right 20");
        Assert.Equal("Level2", Play.Scene);
        Play.Do("wait");
        // HP carries across the scene change: still 1734 after the 266 hit.
        Assert.Equal(1734, Play.One<PlayerHP>().HP);
        Play.Put("Player", -4);
        Play.Do("left 20");
        Assert.Equal("Level1", Play.Scene);
        Play.Put("Player", 19);
        Play.Do("wait 5");
        // 2000 is more than the 1734 left, so the player dies. MainMenu on the game-over screen
        // and then Play start over with full HP and the fire power off.
        Play.One<PlayerHP>().Hit(2000);
        Play.Do("wait", "click MainMenu", "click Play", "wait");
        Assert.Equal(2000, Play.One<PlayerHP>().HP);
        Assert.False(Player_Movement.fpenabled);
    }

    [Fact]
    public void CameraFollowsThePlayerWithinBounds()
    {
        Play.Start(1);
        Play.Do("wait");
        Transform camera = Camera.main.transform;
        Assert.Equal(new Vector3(0, 2, -10), camera.position);
        Play.Put("Player", 30, 4);
        Play.Do("wait");
        Assert.Equal(30, camera.position.x, 1);
        Play.Put("Player", 90);
        Play.Do("wait");
        // The camera follows the player's x (30 at 30, to one decimal) but stops at 68 with the
        // player at 90.
        Assert.Equal(68, camera.position.x);
    }

    [Fact]
    public void ChaserHitsThenStaysHomeUntilThePlayerLeavesVision()
    {
        Play.Start(1);
        Play.Put("Player", 27);
        Transform dragon = GameObject.FindWithTag("Dragon").transform;
        // Within 80 waits the dragon hits once for 100. Within 150 more it is back at (32, 1, 0)
        // and stays there with the player still at 27.
        Play.Do("wait 80");
        Assert.Equal(1900, Play.One<PlayerHP>().HP);
        Play.Do("wait 150");
        Assert.Equal(new Vector3(32, 1, 0), dragon.position);
        // Taking the player to 10 for a wait and back to 27 sets off the chase again: the dragon
        // leaves x 32.
        Play.Put("Player", 10);
        Play.Do("wait");
        Play.Put("Player", 27);
        Play.Do("wait 10");
        Assert.True(dragon.position.x < 32);
        Play.Put("Player", 36);
        Play.Do("wait 2");
        Assert.Equal(-1, dragon.localScale.x);
    }

    [Fact]
    public void LeaperLeapsShootsAndHits()
    {
        Play.Start(1);
        Play.Put("Player", 41);
        Play.Do("wait");
        Assert.Equal(1, Play.Lines("Samurai: sound jump"));
        Assert.Equal(new Vector2(3, 6), Play.Named("Samurai").GetComponent<Rigidbody2D>().velocity);
        Play.Do("wait 111");
        Play.Put("Player", Play.Named("SamuraiBullet(Clone)").transform.position.x - 2);
        Play.Do("wait 5");
        Assert.Equal(1900, Play.One<PlayerHP>().HP);
        Play.Put("Player", 30);
        Play.Do("wait 50");
        // After 50 waits away, past the immunity, standing on the samurai's x costs 200 in one
        // wait: 1900 - 200 = 1700.
        Play.Put("Player", Play.Named("Samurai").transform.position.x);
        Play.Do("wait");
        Assert.Equal(1700, Play.One<PlayerHP>().HP);
        // A wait counts as a shot when the bullet count rises. Over 150 waits the samurai fires
        // exactly once and shows isattacking on exactly one wait.
        int shots = 0, attacking = 0;
        for (int i = 0; i < 150; i++)
        {
            int before = Play.Count("SamuraiBullet(Clone)");
            Play.Do("wait");
            shots += Play.Count("SamuraiBullet(Clone)") > before ? 1 : 0;
            attacking += Play.Named("Samurai").GetComponent<Animator>().GetBool("isattacking") ? 1 : 0;
        }
        Assert.Equal(1, shots);
        Assert.Equal(1, attacking);
    }

    [Fact]
    public void MushroomSpitsBombsThatLeavePoison()
    {
        Play.Start(1);
        Play.Put("Player", 55);
        Play.Do("wait 2");
        Assert.Equal(1, Play.Lines("Mushroom: sound spit"));
        Assert.Equal(1, Play.Lines("Mushroom: animation MushroomAttack"));
        Play.Do("wait 100");
        Assert.Equal(1900, Play.One<PlayerHP>().HP);
        Play.Do("wait 52");
        Play.Put("Player", 53);
        Play.Do("wait 90");
        Assert.Equal(1, Play.Lines("Poison(Clone): sound splash"));
        Play.Do("right 15");
        Assert.Equal(1800, Play.One<PlayerHP>().HP);
        Play.Do("wait 55");
        // After 55 waits, past the immunity, one wait at x 60 costs 200: 1800 - 200 = 1600.
        Play.Put("Player", 60);
        Play.Do("wait");
        Assert.Equal(1600, Play.One<PlayerHP>().HP);
    }

    [Fact]
    public void EnemiesShowTheirBarAndDie()
    {
        Play.Start(1);
        Play.Do("wait");
        var dragon = GameObject.FindWithTag("Dragon").GetComponent<EnemyHP>();
        dragon.Hit(2000);
        Assert.Equal(3000, dragon.HP);
        Assert.True(dragon.healthbar.Slider.gameObject.activeSelf);
        // 3001 takes HP to -1. The death sound plays and the dragon is at x -468 at once, but it
        // is still found after 49 waits and destroyed by the 50th.
        dragon.Hit(3001);
        Assert.Equal(1, Play.Lines("Dragon: sound death"));
        Assert.Equal(-468, dragon.transform.position.x);
        Play.Do("wait 49");
        Assert.NotNull(GameObject.FindWithTag("Dragon"));
        Play.Do("wait");
        Assert.Null(GameObject.FindWithTag("Dragon"));
    }

    [Fact]
    public void BossFiresSpawnsAddsAndDies()
    {
        Play.Start(2);
        Play.Do("wait 2");
        Assert.Equal(1, Play.Lines("Boss: animation BossAttack1"));
        Assert.Equal(1, Play.Lines("Boss: sound fire"));
        Assert.Equal(2, Play.Count("BossBullet(Clone)"));
        Play.Do("wait 60");
        Assert.Equal(1900, Play.One<PlayerHP>().HP);
        var boss = GameObject.FindWithTag("Boss").GetComponent<EnemyHP>();
        // This hit makes the boss call an add (an object tagged Mushroom or Dragon) and laugh
        // once.
        boss.Hit(50001);
        Play.Do("wait");
        Assert.NotNull(GameObject.FindWithTag("Mushroom") ?? GameObject.FindWithTag("Dragon"));
        Assert.Equal(1, Play.Lines("Boss: sound laugh"));
        boss.Hit(49999);
        Play.Do("wait");
        Assert.Equal(1, Play.Lines("Boss: animation BossDie"));
        Assert.Equal(1, Play.Lines("Boss: sound death"));
        Play.Do("wait 150");
        Assert.Null(GameObject.FindWithTag("Boss"));
    }

    [Fact]
    public void BossHPFallsAndIsRemovedTwoSecondsAfterDeath()
    {
        Play.Start(1);
        var go = new GameObject("Boss");
        var hp = go.AddComponent<BossHP>();
        hp.healthbar = Scenes.Bar<EnemyHealthbar>(go);
        Play.Do("wait");
        hp.Hit(60000);
        // 60000 leaves 40000, so BossHP starts at 100000, and the slider value holds HP itself,
        // not a fraction.
        Assert.Equal(40000, hp.HP);
        Assert.Equal(40000, hp.healthbar.Slider.value);
        // 40001 takes HP to -1; the object survives 99 waits and is destroyed on the 100th.
        hp.Hit(40001);
        Play.Do("wait 99");
        Assert.NotNull(Play.Named("Boss"));
        Play.Do("wait");
        Assert.Null(Play.Named("Boss"));
    }

    [Fact]
    public void PrincessComesOnceTheEnemiesAreGoneAndTheGameIsWon()
    {
        Play.Start(2);
        Play.Do("wait");
        Assert.NotNull(GameObject.FindWithTag("PrincessDoor"));
        Object.Destroy(GameObject.FindWithTag("Boss"));
        Play.Put("Player", 30);
        Play.Do("wait 2");
        Assert.Null(GameObject.FindWithTag("PrincessDoor"));
        Play.Do("wait 100");
        // The player's Rigidbody2D is frozen in both axes (FreezePosition = X | Y = 3), and 100
        // more waits load GameWon.
        Assert.False(Play.One<PrincessMovement>().move);
        Assert.NotNull(Play.Named("BigHeart(Clone)"));
        Assert.Equal(RigidbodyConstraints2D.FreezePosition, Play.Player.GetComponent<Rigidbody2D>().constraints);
        Play.Do("wait 100");
        Assert.Equal("GameWon", Play.Scene);
    }
}
