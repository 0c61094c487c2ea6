/*
 * Checks the run scene. The constructor waits one second on the menu and then taps Play, so each
 * test starts on the slope with the first character, SkiGuy, at (0, 1, 100). Tests steer, wait,
 * pass scoring markers and hit obstacles through Do, then check the screen text, the console log,
 * the camera and the skier's Rigidbody and Animator.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : Play
{
    public RunTests() => Do("wait 1", "tap Play");

    [Fact]
    public void RunStartsWithMusicAndTheSkierFollowed()
    {
        var screen = Session.Screen();
        // The music is one of three clips, so the pattern accepts any of them at full volume.
        Assert.Matches("playing Music[123] at volume 1.0", screen);
        Assert.Contains("skier at (0.0, 1.0, 100.0)", screen);
        Assert.Equal("SkiGuy", Skier.name);
        Assert.Equal(Skier, Find<CameraController>().player);
    }

    [Fact]
    public void CameraFollowsSmoothlyAndStopsAtTheEdge()
    {
        var cam = Find<Camera>().transform;
        var offset = cam.position.z - Skier.transform.position.z;
        Do("steer right", "wait 5");
        // After 5 seconds of steering right, the camera is held at x 25 and y 9. Its z stays past
        // 90 but behind the skier's z plus the starting offset, so it lags the skier rather than
        // tracking it exactly.
        Assert.Equal(25, cam.position.x);
        Assert.Equal(9, cam.position.y);
        Assert.True(cam.position.z > 90 && cam.position.z < Skier.transform.position.z + offset);
    }

    [Fact]
    public void SteeringTurnsPushesAndSkids()
    {
        // After 6 seconds straight, half a second of steering right turns the skier past 30
        // degrees and gives a rightward velocity, skid particles and the turn sound. One second
        // with no steering then more than halves the sideways speed and stops both.
        Do("wait 6", "steer right", "wait 0.5");
        var rb = Skier.GetComponent<Rigidbody>();
        Assert.True(Skier.transform.eulerAngles.y > 30 && rb.velocity.x > 0);
        var screen = Session.Screen();
        Assert.Contains("Skid particles emitting", screen);
        Assert.Contains("playing Turn", screen);
        var sideways = rb.velocity.x;
        screen = Do("steer none", "wait 1");
        Assert.True(rb.velocity.x < sideways / 2);
        Assert.DoesNotContain("Skid", screen);
        Assert.DoesNotContain("Turn", screen);
    }

    [Fact]
    public void SpeedTiersShowTheMultiplier()
    {
        // The tiers follow time on the slope: at 13 seconds there is no multiplier and the wind is
        // at 0.8, at 16 seconds it shows 2x, and at 21 seconds it shows 3x with the wind at 1.0.
        var screen = Do("wait 13");
        Assert.Contains("Multiplier: " + System.Environment.NewLine, screen);
        Assert.Contains("Wind at volume 0.8", screen);
        Assert.Contains("Multiplier: 2x", Do("wait 3"));
        screen = Do("wait 5");
        Assert.Contains("Multiplier: 3x", screen);
        Assert.Contains("Wind at volume 1.0", screen);
    }

    [Fact]
    public void AnimatorFollowsSpeedAndSteering()
    {
        Do("steer left", "wait 1");
        var anim = Skier.GetComponent<Animator>();
        // The Speed parameter follows the Rigidbody's speed within 0.5, and V Speed reads -100
        // while steering left.
        Assert.Equal(Skier.GetComponent<Rigidbody>().velocity.magnitude, anim.GetFloat("Speed"), 0.5f);
        Assert.Equal(-100, anim.GetFloat("V Speed"));
    }

    [Fact]
    public void PassingTreesAndGroundScoresTruncated()
    {
        // The shown score is truncated, so after TreeLowPoint it still reads 1. SpawnNextGround
        // then takes it to 3.
        Assert.Contains("Score: 1", Do("pass TreeHighPoint"));
        Assert.Contains("Score: 1", Do("pass TreeLowPoint"));
        Assert.Contains("Score: 3", Do("pass SpawnNextGround"));
    }

    [Fact]
    public void CrashShowsTheGameOverAndOffersARevive()
    {
        // One tenth of a second after hitting the ground, the skier is replaced by a ragdoll, a
        // crash clip plays, the wind drops to 0.3, and the game-over screen offers Revive. The
        // score of 1 is sent to the leaderboard, and the Revive offer is gone after 7 seconds.
        var screen = Do("pass TreeHighPoint", "hit Ground", "wait 0.1");
        Assert.Null(Skier);
        Assert.NotNull(GameObject.FindWithTag("RagDoll"));
        Assert.Matches("playing Crash[12]", screen);
        Assert.Contains("playing Wind at volume 0.3", screen);
        Assert.Contains("GameOver: Game over", screen);
        Assert.Contains("[Revive: Revive] [PlayAgain: PlayAgain]", screen);
        Assert.Contains("score 1 to YOUR_LEADERBOARD_ID", log.ToString());
        Assert.DoesNotContain("[Revive", Do("wait 7"));
    }

    [Fact]
    public void ReviveComesBackBehindTheCrashWithTheScoreOncePerRun()
    {
        Do("pass TreeHighPoint", "hit TreeStump", "wait 0.1");
        var screen = Do("tap Revive");
        // The skier comes back at (17, 1, 145) with the score of 1 kept. A second crash in the
        // same run offers no Revive.
        Assert.Contains("skier at (17.0, 1.0, 145.0)", screen);
        Assert.Contains("Score: 1", screen);
        Assert.DoesNotContain("GameOver", screen);
        screen = Do("hit TreeStump", "wait 0.1");
        Assert.Contains("GameOver", screen);
        Assert.DoesNotContain("[Revive", screen);
    }

    [Fact]
    public void ReviveSearchesTheNextRowWhenTheFirstIsBlocked()
    {
        Do("hit TreeStump", "wait 0.1");
        var crash = GameObject.FindWithTag("RagDoll").transform.position;
        for (int i = -20; i <= 20; i++)   // a wall just ahead of the first row, clear of the second
            new GameObject("Wall").AddComponent<Collider>().transform.position = new Vector3(crash.x + 5 * i, 8, crash.z - 2);
        // The wall is 41 colliders, 5 apart, spanning x from the crash minus 100 to plus 100, at z
        // 2 below the crash. Revive must skip that row and lands 10 below the crash, at its x.
        Do("tap Revive");
        Assert.Equal(crash.x, Skier.transform.position.x, 0.1f);
        Assert.Equal(crash.z - 10, Skier.transform.position.z, 0.1f);
    }

    [Fact]
    public void UnfinishedAdGivesNoRespawn()
    {
        // With the session restarted as Start(1), the video fails to show, so tapping Revive
        // leaves no skier.
        Session.Start(1);
        Do("hit TreeStump", "wait 0.1", "tap Revive");
        Assert.Null(Skier);
        Assert.Contains("Video failed to show", log.ToString());
    }

    [Fact]
    public void PlayAgainBanksTheScoreAndStartsARunWithARevive()
    {
        // PlayAgain adds the score of 1 to the empty cash, increments the achievement and starts a
        // new run at (0, 1, 100), which offers a revive again.
        Do("pass TreeHighPoint", "hit TreeStump", "wait 0.1", "tap PlayAgain");
        Assert.Equal(1, PlayerPrefs.GetInt("Cash"));
        Assert.Contains("YOUR_ACHIEVEMENT_ID_STONEHENGE incremented", log.ToString());
        Assert.Contains("skier at (0.0, 1.0, 100.0)", Session.Screen());
        Assert.Contains("[Revive", Do("hit TreeStump", "wait 0.1"));
    }
}
