/*
 * Checks the edge rules the gameplay facts rest on: the player's hit immunity, zero HP and heal
 * cap, when enemies and the boss die, the boss's volley rhythm, which way the samurai leaps, which
 * powers C cycles through, and where bombs and poison land and how long poison stays.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void PlayerHPIgnoresHitsForASecondSurvivesZeroAndCapsHealing()
    {
        Play.Start(1);
        Play.Do("wait");
        var hp = Play.One<PlayerHP>();
        hp.Hit(1000);
        Play.Do("wait 49");
        hp.Hit(1000);
        // The second 1000 comes 49 waits after the first, inside the immunity, and is ignored; the
        // third, 51 waits after, lands.
        Assert.Equal(1000, hp.HP);
        Play.Do("wait 2");
        hp.Hit(1000);
        Play.Do("wait");
        Assert.Equal(0, hp.HP);
        // HP of exactly 0 is not death, so the scene stays Level1.
        Assert.Equal("Level1", Play.Scene);
        hp.HPup(300);
        Assert.Equal(300, hp.HP);
        hp.HPup(1800);
        // Healing is capped: 300 + 1800 would be 2100, but HP stops at 2000.
        Assert.Equal(2000, hp.HP);
    }

    [Fact]
    public void EnemiesDieOnlyBelowZeroAndTheBossWithoutMoving()
    {
        Play.Start(1);
        Play.Do("wait");
        GameObject.FindWithTag("Dragon").GetComponent<EnemyHP>().Hit(5000);
        Play.Do("wait 60");
        // 5000 brings the dragon to exactly 0: no death sound, and it is still there after 60
        // waits.
        Assert.NotNull(GameObject.FindWithTag("Dragon"));
        Assert.Equal(0, Play.Lines("Dragon: sound death"));
        Play.Start(2);
        Play.Do("wait");
        Transform boss = GameObject.FindWithTag("Boss").transform;
        boss.GetComponent<EnemyHP>().Hit(100001);
        Play.Do("wait 60");
        Assert.NotNull(GameObject.FindWithTag("Boss"));
        // The dead boss keeps x 20 and is removed between 60 and 150 waits.
        Assert.Equal(20, boss.position.x);
        Play.Do("wait 90");
        Assert.Null(GameObject.FindWithTag("Boss"));
    }

    [Fact]
    public void BossVolleysSpeedUpAfterTheAddsAndStopAtDeath()
    {
        Play.Start(2);
        Player_Movement.currhp = 100000;
        int FramesToVolley()
        {
            int before = Play.Lines("Boss: animation BossAttack1"), frames = 0;
            // Gives up at 200 waits, so a result of 200 means no volley came.
            while (Play.Lines("Boss: animation BossAttack1") == before && frames < 200)
            {
                Play.Do("wait");
                frames++;
            }
            return frames;
        }
        var volleys = new int[8];
        for (int i = 0; i < volleys.Length; i++)
        {
            FramesToVolley();
            volleys[i] = Play.Count("BossBullet(Clone)");
        }
        Assert.Equal(new[] { 2, 2, 2, 1, 1, 1, 1, 2 }, volleys);
        var boss = GameObject.FindWithTag("Boss").GetComponent<EnemyHP>();
        boss.Hit(50001);
        Play.Do("wait");
        boss.Hit(1);
        Play.Do("wait 510");
        // The product is 1 only if each count is 1: one Mushroom add, one Bird add and one laugh.
        Assert.Equal(1, Play.Count("Mushroom(Clone)") * Play.Count("Bird(Clone)") * Play.Lines("Boss: sound laugh"));
        FramesToVolley();
        // After one volley to line up, the next comes 100 or 101 waits later.
        Assert.InRange(FramesToVolley(), 100, 101);
        boss.Hit(49999);
        // Once dead the boss fires no more, so the wait reaches the 200 cap.
        Assert.Equal(200, FramesToVolley());
    }

    [Fact]
    public void LeaperLeapsAwayFromShotsUnlessItTurnedThatFrame()
    {
        float Leap(float playerX, bool fire)
        {
            Play.Start(1);
            Player_Movement.fpenabled = fire;
            Play.Put("Player", playerX);
            Play.Do("wait");
            Transform samurai = Play.Named("Samurai").transform;
            Object.Instantiate(fire ? Play.Player.FpBulletPrefab : Play.Player.WpBulletPrefab, samurai.position + new Vector3(0.3f, 0, 0), Quaternion.identity);
            Play.Do("wait");
            return samurai.GetComponent<Rigidbody2D>().velocity.x;
        }
        // Only a fire shot with the player at 60 changes the leap, to 1; the other cases give -3
        // with the player at 20 and 3 at 60.
        Assert.Equal(-3, Leap(20, false));
        Assert.Equal(3, Leap(60, false));
        Assert.Equal(-3, Leap(20, true));
        Assert.Equal(1, Leap(60, true));
    }

    [Fact]
    public void CCyclesOnlyThroughThePowersPickedUp()
    {
        Play.Start(1);
        Play.Do("wait");
        void Switch(string power, string indicator)
        {
            Play.Do("c");
            Assert.Equal(power, Play.Player.UseSp ? "stone" : Play.Player.UseFp ? "fire" : "water");
            Assert.NotNull(GameObject.FindWithTag(indicator));
        }
        // With no power picked up, C alternates fire and water, and the indicator found is
        // WpSwitch each time.
        Switch("fire", "WpSwitch");
        Switch("water", "WpSwitch");
        Player_Movement.fpenabled = Player_Movement.spenabled = true;
        Switch("fire", "FpSwitch");
        Switch("stone", "SpSwitch");
        Switch("water", "WpSwitch");
    }

    [Fact]
    public void BombRisesHomesOnWhereThePlayerStoodAndPoisonsOnlyTheGround()
    {
        Play.Start(1);
        Play.Put("Player", 55);
        Play.Do("wait 3");
        var bomb = Play.Named("Bomb(Clone)").GetComponent<Rigidbody2D>();
        // Just after the spit the bomb rises on a gravity of -2; 30 waits later it falls on 1,
        // between 55.1 and 59.9.
        Assert.Equal(-2, bomb.gravityScale);
        Play.Do("wait 30");
        Assert.Equal(1, bomb.gravityScale);
        Assert.InRange(bomb.transform.position.x, 55.1f, 59.9f);
        Play.Do("wait 100");
        Assert.Equal(1900, Play.One<PlayerHP>().HP);
        Assert.Equal(0, Play.Count("Poison(Clone)"));
        Play.Do("wait 22");
        bomb = Play.Named("Bomb(Clone)").GetComponent<Rigidbody2D>();
        Play.Put("Player", 50);
        // The next bomb aims at 55 even though the player has moved to 50: on reaching x 55 its
        // gravity is 12, and the poison appears there.
        for (int i = 0; i < 100 && bomb.transform.position.x != 55; i++)
        {
            Play.Do("wait");
        }
        Assert.Equal(12, bomb.gravityScale);
        Play.Do("wait 10");
        Assert.Equal(55, Play.Named("Poison(Clone)").transform.position.x);
    }

    [Fact]
    public void PoisonLastsFiveSeconds()
    {
        Play.Start(1);
        GameObject poison = Play.One<BombShoot>().bulletPrefab.GetComponent<BombProjectile>().poisonprefab;
        Object.Instantiate(poison, new Vector3(10, 0, 0), Quaternion.identity);
        Play.Do("wait 245");
        // Poison is still there after 245 waits and gone within 10 more.
        Assert.NotNull(Play.Named("Poison(Clone)"));
        Play.Do("wait 10");
        Assert.Null(Play.Named("Poison(Clone)"));
    }
}
