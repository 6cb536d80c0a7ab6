/*
 * Checks the scenery scripts frame by frame: the quake, joint breaks, birds, debris, the car,
 * person, train, helicopter, barrier, spring, lamp and trigger zone. Each test checks how these
 * behave while editing and after Play. With a fixed step of 0.02 seconds, 50 frames make one
 * second of game time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneryTests : Game
{
    [Fact]
    public void TheQuakeRisesOnlyInPlayAndKForgetsTheUploadedLevel()
    {
        Start(1);
        // While editing, the quake stays at 0 however many frames run.
        Run(50);
        Assert.Equal(0, Quake.QuakeLevel);
        Play();
        Run(50);
        Assert.InRange(Quake.QuakeLevel, 1, 1.1f);
        Assert.Equal("1", Get<Text>("QuakeText").text);
        Assert.NotEqual(Quake.startPos, Find("map").transform.position);
        // Play stores the loaded level under the key, and pressing k clears it.
        Assert.Equal(1, PlayerPrefs.GetInt("uploudedLevel"));
        Engine.Key("k");
        Run(1);
        Assert.Equal(0, PlayerPrefs.GetInt("uploudedLevel"));
    }

    [Fact]
    public void ABrokenJointTakesItsBeamAfterASecondUnlessUndead()
    {
        Start(1);
        Pick(1);
        Beam(-2, 0, 0, 0);
        Beam(0, 0, 2, 0);
        Play();
        var broken = Image(0).GetComponent<blockScript>();
        var kept = Image(1).GetComponent<blockScript>();
        kept.undead = true;
        // Destroying one joint of a beam removes the other on the next frame.
        Object.Destroy(broken.thisJoint);
        Object.Destroy(kept.secJoint);
        Run(1);
        Assert.True(broken.secJoint == null);
        Assert.True(kept.thisJoint == null);
        // 49 frames (0.98 s) in, the beam is still there. After 51 frames (1.02 s) it is gone,
        // while the undead beam is kept.
        Run(48);
        Assert.True(broken);
        Run(2);
        Assert.True(broken == null);
        Assert.True(kept);
    }

    [Fact]
    public void BirdsFlyAndFlapOnceTheQuakeReachesThem()
    {
        Start(1);
        Run(50);
        Assert.Equal(new Vector3(-5, 4), Find("bird").transform.position);
        Play();
        Run(50);
        var seen = new HashSet<string>();
        for (int i = 0; i < 30; i++)
        {
            Run(1);
            seen.Add(Get<SpriteRenderer>("bird").sprite.name);
        }
        Assert.Equal(2, seen.Count);
        Assert.True(Find("bird").transform.position.x > -5);
    }

    [Fact]
    public void DebrisFallsInTheQuakeAndLastsTenSeconds()
    {
        Start(1);
        Play();
        // These limits keep play from ending while the debris is watched.
        Player.minPosition = -100;
        Get<trainScript>("train").winPos = 1000;
        GameObject rock = null;
        for (int i = 0; i < 200 && rock == null; i++)
        {
            Run(1);
            rock = Engine.Objects.FirstOrDefault(g => g.name == "rock");
        }
        Assert.Equal(new Vector3(6, 4), rock.transform.position);
        int life = 0;
        for (; rock && life < 1000; life++) Run(1);
        // A rock lasts exactly 500 frames, which is 10 seconds at 0.02 s.
        Assert.Equal(500, life);
    }

    [Fact]
    public void TheCarDrivesInPlayAndStopsPastItsMark()
    {
        Start(1);
        Run(20);
        Assert.Equal(-8, Find("car").transform.position.x);
        Play();
        var car = Get<carScript>("car");
        // Waits up to 300 frames for the car to report that it stopped.
        for (int i = 0; i < 300 && !car.stoped; i++) Run(1);
        Assert.True(car.rPos > car.xPos);
        // Once stopped, the car has no speed and a drag of 10000 holds it in place.
        Assert.Equal(0, car.speed);
        Assert.Equal(10000, Get<Rigidbody2D>("car").drag);
    }

    [Fact]
    public void ThePersonSitsInTheQuakeAndFallsWithoutTheJoint()
    {
        Start(1);
        Play();
        Run(105);
        Assert.Equal("man sitting", Get<SpriteRenderer>("man").sprite.name);
        // Removing the hinge replaces "man" with "deadMan", found between x 3.5 and 4.5.
        Object.Destroy(Get<HingeJoint2D>("man"));
        Run(1);
        Assert.Null(Find("man"));
        Assert.InRange(Find("deadMan").transform.position.x, 3.5f, 4.5f);
    }

    [Fact]
    public void TheTrainWinsPastItsMark()
    {
        Start(1);
        Run(10);
        Assert.Equal(-10, Find("train").transform.position.x);
        Play();
        // Moving the win mark to -9, just past the train's start at -10, lets it win early, while
        // the quake is still below minQuake.
        Get<trainScript>("train").winPos = -9;
        for (int i = 0; i < 300 && !Player.win; i++) Run(1);
        Assert.True(Quake.QuakeLevel < Player.minQuake);
        Run(2);
        Assert.False(Player.isPlaying);
        // No beams means no cost, so the win earns 3 stars.
        Assert.Equal(3, PlayerPrefs.GetInt("1star"));
    }

    [Fact]
    public void TheHelicopterWaitsWhileEditingAndTiltsTowardItsPadInPlay()
    {
        Start(1);
        var rotor = Find("rotor").transform.localScale.x;
        Run(1);
        // The rotor scale changes every frame even while editing, but the body stays static until
        // play.
        Assert.NotEqual(rotor, Find("rotor").transform.localScale.x);
        Assert.Equal(RigidbodyType2D.Static, Get<Rigidbody2D>("helicopter").bodyType);
        Play();
        Run(50);
        Assert.InRange(Find("helicopter").transform.eulerAngles.z, 181, 200);
        Assert.True(Find("helicopter").transform.position.x < 10);
    }

    [Fact]
    public void TheBarrierTurnsBackAsTheGroundSinks()
    {
        Start(1);
        Run(30);
        // The barrier starts at 30 degrees and turns back below it once the ground sinks in play.
        Assert.Equal(30, Find("barrier").transform.eulerAngles.z, 3);
        Play();
        Run(60);
        Assert.True(Find("barrier").transform.eulerAngles.z < 30);
    }

    [Fact]
    public void TheSpringPullsItsEndsAfterTheGround()
    {
        Start(1);
        Play();
        Run(60);
        Assert.True(Find("springA").transform.position.y < -1);
        Assert.True(Find("springB").transform.position.y < -1);
    }

    [Fact]
    public void TheLampLosesItsBodyPastItsNerve()
    {
        Start(1);
        Play();
        Run(70);
        // The lamp keeps its body at 70 frames and loses it within the next 10.
        Assert.True(Get<Rigidbody2D>("lamp"));
        Run(10);
        Assert.Null(Get<Rigidbody2D>("lamp"));
    }

    [Fact]
    public void TheZoneNotesTheCarCrossingIt()
    {
        Start(1);
        Play();
        var zone = Get<triggerDetector>("zone");
        var seen = false;
        for (int i = 0; i < 120; i++)
        {
            Run(1);
            // Whenever the zone reports a contact, that contact is the car. One is seen within 120
            // frames, and none is left at the end.
            if (zone.collisia) Assert.Same(Find("car"), zone.collisiaO);
            seen |= zone.collisia;
        }
        Assert.True(seen);
        Assert.False(zone.collisia);
    }
}
