/*
 * Checks beam building end to end: picking an item, pointing at two grid points, and the row the
 * beam takes in Player.blocks and Player.itemList, with its joints, cost, angle and refund. It
 * then checks the money colour, the Play and Reset buttons, and the stars a level earns by cost
 * when the quake ends it or a body falls. The costs seen here are 100 for wood (item 1) and 250
 * for metal (item 2).
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BuildingTests : Game
{
    /// <summary>
    /// Reads the static Color property by name, so "green" gives Color.green.
    /// </summary>
    static Color Named(string colour) => (Color)typeof(Color).GetProperty(colour).GetValue(null);

    [Fact]
    public void WoodAndMetalBeamsJoinPointsWithinReach()
    {
        Start(1);
        Pick(1);
        Beam(-2, 0, 0, 0);
        var wood = Image(0).GetComponent<blockScript>();
        // The beam from (-2, 0) to (0, 0) sits at its midpoint (-1, 0), and its 2-unit span gives
        // an x scale of 2.6.
        Assert.Equal(new Vector3(-1, 0), wood.transform.position);
        Assert.Equal(2.6f, wood.transform.localScale.x, 4);
        Assert.Equal(0, wood.transform.eulerAngles.z);
        Assert.Same(Get<Rigidbody2D>("bankL"), wood.thisJoint.connectedBody);
        var middle = wood.secJoint.connectedBody;
        Assert.Equal(new Vector3(0, 0), middle.transform.position);

        Pick(2);
        Beam(0, 0, 1, 1);
        var metal = Image(1).GetComponent<blockScript>();
        Assert.Same(middle, metal.thisJoint.connectedBody);
        // Metal joints hold twice the break force and torque of wood ones.
        Assert.Equal(2 * wood.thisJoint.breakForce, metal.thisJoint.breakForce);
        Assert.Equal(2 * wood.secJoint.breakTorque, metal.secJoint.breakTorque);
        Assert.Equal(new[] { 1, 2, 0 }, Player.itemList[..3]);
        // Wood 100 plus metal 250 gives 350.
        Assert.Equal(350, Player.money);

        // From (-2, 0) to (1, -1) is about 3.16 units, beyond the 2 and 1.41 accepted above. The
        // flag is set, yet no third row is filled and the money stays the same.
        Engine.Point(-2, 0);
        Run(2);
        Engine.Point(1, -1);
        Run(2);
        Assert.True(Player.created);
        Assert.Null(Player.blocks[2, 0]);
        Assert.Equal(350, Player.money);
    }

    /// <summary>
    /// The four diagonal cases are one vector, (2, 1), turned by 90 degrees each time, so their
    /// expected angles step by 90 as well.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 1, 0, 0)]
    [InlineData(0, -1, 0, 1, 90)]
    [InlineData(0, 0, -1, 0, 180)]
    [InlineData(0, 1, 0, -1, 270)]
    [InlineData(-1, 0, 1, 1, 27.857f)]
    [InlineData(0, -1, -1, 1, 117.857f)]
    [InlineData(1, 1, -1, 0, 207.857f)]
    [InlineData(0, 1, 1, -1, 297.857f)]
    public void BeamAnglesFollowTheQuadrantAndSurviveARebuild(int x1, int y1, int x2, int y2, float angle)
    {
        Start(1);
        Pick(1);
        Beam(x1, y1, x2, y2);
        Assert.Equal(angle, Image(0).transform.eulerAngles.z, 2);
        Play();
        Assert.Equal(angle, Image(0).transform.eulerAngles.z, 2);
    }

    [Fact]
    public void ItemButtonsChooseTheBeam()
    {
        Start(1);
        Pick(2);
        Assert.Equal(2, Player.item);
        Assert.Same(Player.metal, Player.pBlock);
        Pick(1);
        Assert.Same(Player.wood, Player.pBlock);
        Pick(0);
        Assert.Equal(0, Player.item);

        // Item buttons keep working in play and after loading level 1 again.
        Play();
        Pick(2);
        Assert.Equal(2, Player.item);

        Engine.Point(500, 500);
        Engine.Load(1);
        Pick(1);
        Assert.Equal(1, Player.item);
    }

    [Fact]
    public void ABeamClickedWithNoItemIsRefundedUnlessUndead()
    {
        Start(1);
        Pick(1);
        Beam(-2, 0, -1, 1);
        Beam(0, 0, 2, 0);
        Image(1).GetComponent<blockScript>().undead = true;
        Pick(0);
        // (-1.5, 0.5) is the middle of the first beam, which is refunded. (0.5, 0) lies on the
        // undead one, which stays and is not refunded, leaving 200 - 100 = 100.
        Engine.Press(-1.5f, 0.5f);
        Run(3);
        Engine.Press(0.5f, 0);
        Run(3);
        Assert.Equal(100, Player.money);
        // The surviving beam moves up to row 0.
        Assert.Equal(new Vector3(1, 0), Image(0).transform.position);
        Assert.Equal(new Vector3(0, 0), Find("joint").transform.position);
        Assert.Null(Find("jointF"));
    }

    [Fact]
    public void RemovingAMiddleBeamKeepsTheRowsPacked()
    {
        Start(1);
        Pick(1);
        Beam(-2, 0, 0, 0);
        Pick(2);
        Beam(0, 0, 2, 0);
        Pick(1);
        Beam(-2, 0, -1, 1);
        var first = Image(0);
        var last = Image(2);
        Pick(0);
        // Clicking the metal beam at (1.5, 0) frees row 1, and the last wood row slides into it.
        // The money falls from 450 to 200.
        Engine.Press(1.5f, 0);
        Run(3);
        Assert.Same(first, Image(0));
        Assert.Same(last, Image(1));
        Assert.Null(Player.blocks[2, 2]);
        Assert.Equal(new[] { 1, 1, 0 }, Player.itemList[..3]);
        Assert.Equal(200, Player.money);
    }

    [Fact]
    public void MoneyIsShown()
    {
        Start(1);
        Pick(1);
        Beam(-2, 0, 0, 0);
        Assert.Equal("$ 100", Get<Text>("moneyText").text);
        Assert.Equal(Color.green, Get<Text>("moneyText").color);
    }

    /// <summary>
    /// The same cut points as the stars: up to 400 is green, up to 600 white, up to 800 yellow, and
    /// anything above is red.
    /// </summary>
    [Theory]
    [InlineData(400, "green")]
    [InlineData(600, "white")]
    [InlineData(800, "yellow")]
    [InlineData(801, "red")]
    public void MoneyColourFollowsTheStarThresholds(int money, string colour)
    {
        Start(1);
        Player.money = money;
        Run(1);
        Assert.Equal(Named(colour), Get<Text>("moneyText").color);
    }

    [Fact]
    public void PlayReloadsWithTheLayoutRebuiltOnSharedPoints()
    {
        Start(1);
        Pick(1);
        Beam(-2, 0, 0, 0);
        Beam(0, 0, 2, 0);
        Play();
        Assert.True(Player.isPlaying);
        Assert.Equal(200, Player.money);
        // The level panel and the grid object are gone once play starts.
        Assert.Null(Find("startLevel"));
        Assert.Null(Find("worldMatrixs"));
        var left = Image(0).GetComponent<blockScript>();
        var right = Image(1).GetComponent<blockScript>();
        Assert.Same(Get<Rigidbody2D>("bankL"), left.thisJoint.connectedBody);
        // The shared point (0, 0) is rebuilt as one body, joined to both beams.
        Assert.Same(left.secJoint.connectedBody, right.thisJoint.connectedBody);
        Assert.Same(Get<Rigidbody2D>("bankR"), right.secJoint.connectedBody);
        Assert.Equal(RigidbodyType2D.Dynamic, left.GetComponent<Rigidbody2D>().bodyType);
        Assert.Equal(RigidbodyType2D.Dynamic, left.secJoint.connectedBody.bodyType);
    }

    [Fact]
    public void ResetReturnsFromPlayWithTheLayoutAndErasesItWhileEditing()
    {
        Start(1);
        Pick(1);
        Beam(-2, 0, 0, 0);
        Play();
        // The first Reset leaves play and keeps the layout, and the second Reset clears it along
        // with its saved prefs.
        Click("bReset");
        Assert.False(Player.isPlaying);
        Assert.NotNull(Image(0));
        Click("bReset");
        Assert.Null(Image(0));
        Assert.Equal(0, PlayerPrefs.GetInt("i0item"));
    }

    [Fact]
    public void AQuakeEndsTheLevelWithStarsByCost()
    {
        Start(1);
        Pick(1);
        Beam(-2, 0, 0, 0);
        Play();
        var played = Player;
        // Runs until the Main Camera's playerScript is a new instance, which means the scene was
        // reloaded, or until 1000 frames pass.
        for (int frame = 0; frame < 1000 && Player == played; frame++) Run(1);
        Assert.False(Player.isPlaying);
        // One wood beam costs 100, which is at most 400, so the level earns 3 stars.
        Assert.Equal(3, PlayerPrefs.GetInt("1star"));
        Run(1);
        Assert.Equal(Color.white, Get<Image>("star2").color);
    }

    [Theory]
    [InlineData(400, 3)]
    [InlineData(600, 2)]
    [InlineData(800, 1)]
    [InlineData(801, 0)]
    public void StarsFollowTheCost(int money, int stars)
    {
        Start(1);
        Play();
        // Seeding 9 shows that the result overwrites the saved stars.
        PlayerPrefs.SetInt("1star", 9);
        Player.money = money;
        Quake.QuakeLevel = 3;
        // Moving a watched body to (5, -5) counts as a fall. With QuakeLevel set to 3 the level
        // ends and is scored.
        Player.fall[0].transform.position = new Vector3(5, -5);
        Run(3);
        Assert.Equal(stars, PlayerPrefs.GetInt("1star"));
        for (int i = 0; i < 3; i++)
            Assert.Equal(i < stars ? Color.white : Color.gray, Get<Image>("star" + i).color);
    }

    [Fact]
    public void AFallBeforeMinQuakeReloadsWithoutStars()
    {
        Start(1);
        Play();
        // With the quake still at 0 the fall only reloads, and the saved 2 stars stay.
        PlayerPrefs.SetInt("1star", 2);
        Player.fall[0].transform.position = new Vector3(5, -5);
        Run(3);
        Assert.False(Player.isPlaying);
        Assert.Equal(2, PlayerPrefs.GetInt("1star"));
    }
}
