using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : Play
{
    public RunTests() => Do("tap Play");

    [Fact]
    public void RunStartsWithMusicAndTheSkierFollowed()
    {
        var screen = Session.Screen();
        Assert.Matches("playing Music[123] at volume 1.0", screen);
        Assert.Contains("skier at (0.0, 1.0, 10.0)", screen);
        Assert.Equal("SkiGuy", Skier.name);
        Assert.Equal(Skier, Find<CameraController>().player);
    }

    [Fact]
    public void CameraFollowsSmoothlyAndStopsAtTheEdge()
    {
        var cam = Find<Camera>().transform;
        var offset = cam.position.z - Skier.transform.position.z;
        Do("steer right", "wait 5");
        Assert.Equal(25, cam.position.x);
        Assert.Equal(9, cam.position.y);
        Assert.True(cam.position.z > 0 && cam.position.z < Skier.transform.position.z + offset);
    }

    [Fact]
    public void SteeringTurnsPushesAndSkids()
    {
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
        Assert.Contains("Multiplier: " + System.Environment.NewLine, Do("wait 14"));
        Assert.Contains("Multiplier: 2x", Do("wait 2"));
        Assert.Contains("Multiplier: 3x", Do("wait 5"));
    }

    [Fact]
    public void AnimatorFollowsSpeedAndSteering()
    {
        Do("steer left", "wait 1");
        var anim = Skier.GetComponent<Animator>();
        Assert.Equal(Skier.GetComponent<Rigidbody>().velocity.magnitude, anim.GetFloat("Speed"), 0.5f);
        Assert.Equal(-100, anim.GetFloat("V Speed"));
    }

    [Fact]
    public void PassingTreesAndGroundScoresTruncated()
    {
        Assert.Contains("Score: 1", Do("pass TreeHighPoint"));
        Assert.Contains("Score: 1", Do("pass TreeLowPoint"));
        Assert.Contains("Score: 3", Do("pass SpawnNextGround"));
    }
}
