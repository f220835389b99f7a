// The rules the jobs rest on, related cases grouped: score names, the scoreboard, putting, friction,
// the signed score, and a leaderboard longer than its labels.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests : Play
{
    /// <summary>
    /// With par 3 and 1 stroke the score is two under par, which would otherwise read
    /// "Birdie"-style; the last case expects "Hole in One!" instead, so one stroke takes precedence
    /// over the par names.
    /// </summary>
    [Theory]
    [InlineData(3, 0, "Albatross")]
    [InlineData(4, 2, "Eagle")]
    [InlineData(3, 2, "Birdie")]
    [InlineData(3, 3, "Par")]
    [InlineData(3, 4, "Bogey")]
    [InlineData(3, 5, "Double Bogey")]
    [InlineData(3, 6, "+3")]
    [InlineData(4, 0, "-4")]
    [InlineData(3, 1, "Hole in One!")]
    public void TheHoleNamesTheScoreAgainstParWithHoleInOneOverTheRest(int par, int strokes, string name)
    {
        Run("load hole1");
        // Par and stroke count are set after loading, so the shown name depends only on these two
        // values once the placed ball has had 1.3 seconds to settle.
        Find<Hole>("Hole").par = par;
        Find<PuttScript>("Golf Ball Model").shotCount = strokes;
        Run("place Golf Ball 0 0.1 8.5", "wait 1.3");
        Assert.Equal(name, Text("Score Text"));
    }

    [Fact]
    public void TheScoreboardTotalsItsHolesAndIgnoresHolesOutOfRange()
    {
        var scores = ScoreManager.instance;
        // Hole 1 is written twice and the later value wins; holes 0 and 10 fall outside 1–9 and
        // are ignored, so the total is 2 + 4 = 6 and unrecorded holes show "-".
        scores.UpdateStrokes(1, 3);
        scores.UpdateStrokes(9, 4);
        scores.UpdateStrokes(1, 2);
        scores.UpdateStrokes(0, 7);
        scores.UpdateStrokes(10, 7);
        scores.ToggleScoreboard(true);
        Assert.Equal(6, scores.GetTotalStrokes());
        var shown = Enumerable.Range(1, 9).Select(i => Text("Hole " + i)).Append(Text("Total"));
        Assert.Equal(new[] { "2", "-", "-", "-", "-", "-", "-", "-", "4", "6" }, shown);
    }

    [Fact]
    public void PuttingCountsNoStrokeForAReleaseWithoutChargeOrAfterTwoSecondsAtFullPower()
    {
        // Releasing without pressing first must not count a stroke.
        Run("load hole1", "mouse up", "wait 0.1");
        Assert.Equal("0", Text("Strokes"));
        // After 3.9 seconds held the bar is full; by 4.1 seconds it has dropped back to 0, and
        // releasing then leaves the ball still.
        Run("mouse down", "wait 3.9");
        Assert.Equal(1, Find<Image>("Power Bar").fillAmount);
        Run("wait 0.2");
        Assert.Equal(0, Find<Image>("Power Bar").fillAmount);
        Run("mouse up", "wait 0.1");
        Assert.Equal(("0", 0f), (Text("Strokes"), Find<Rigidbody>("Golf Ball").velocity.magnitude));
    }

    [Fact]
    public void FrictionLeavesAFallingBallAlone()
    {
        Run("load hole1", "place Golf Ball 0 5 0", "wait 0.3");
        float speed = Find<Rigidbody>("Golf Ball").velocity.magnitude;
        // A fresh host run repeats the same drop with friction disabled, so the two speeds differ
        // only by the friction script.
        Host.Start();
        Run("load hole1");
        Find<FrictionScript>("Golf Ball Model").enabled = false;
        Run("place Golf Ball 0 5 0", "wait 0.3");
        Assert.Equal(Find<Rigidbody>("Golf Ball").velocity.magnitude, speed);
    }

    [Theory]
    [InlineData(27, "-3")]
    [InlineData(30, "0")]
    public void TheEndScreenAndTheLeaderboardSignTheScore(int strokes, string shown)
    {
        // All strokes go on one hole; 27 shows "-3" and 30 shows "0", so the signed score is the
        // total minus 30.
        ScoreManager.instance.UpdateStrokes(1, strokes);
        Run("load End Screen");
        Assert.Equal("Your score: " + shown, Text("Completion Text"));
        Run("type Name Field Zed", "click Continue");
        Assert.Equal(("Zed", shown), (Text("Name 1"), Text("Score 1")));
    }

    [Fact]
    public void ALeaderboardLongerThanItsLabelsFillsThemAll()
    {
        // Seven players post scores 1 to 7, but only the five lowest fill the five name labels.
        for (int i = 1; i <= 7; i++) Post("P" + i, i);
        Assert.DoesNotContain("error", Run("load Leaderboards"));
        Assert.Equal(new[] { "P1", "P2", "P3", "P4", "P5" }, Enumerable.Range(1, 5).Select(i => Text("Name " + i)));
    }
}
