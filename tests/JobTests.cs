/*
 * Each fact starts the example game in a new process through Play, PlayIn or a Session and then
 * checks the status lines. Statuses keeps one status for each command, so s[i] is the status after
 * the i-th command. Field and Number read a named value from a status. Facts that need a long run
 * send Park right after press R, so the ball stays out of the cubes' way. Sound lines are printed
 * on their own lines, so they are searched in the whole output or in the list from Lines.
 */
using System;
using System.Linq;
using Xunit;
using static Game;

// One test a job of the game, each played through the example as a player would.
public class JobTests
{
    [Fact]
    public void StartingARunHidesTheStartScreenAndStartsTheLevels()
    {
        // The four statuses come 0.5 s before R, right after R, 1.5 s into the run and 4 s into
        // it. So the head-tilt icon must show by 1.5 s, and the LEVEL 1 label and the cube colour
        // by 4 s.
        var s = Statuses(Play("wait 0.5", "press R", "wait 1.5", "wait 2.5"));
        Assert.Equal("StartGameCanvas", Field(s[0], "canvas"));
        Assert.Equal("ScoreCanvas", Field(s[1], "canvas"));
        Assert.Equal("#FFFFFF,1.00", Field(s[1], "light"));
        Assert.Equal("0 m", Field(s[1], "score"));
        Assert.Equal("ScoreCanvas,TurnHeadIcon", Field(s[2], "canvas"));
        Assert.Equal("LEVEL 1", Field(s[3], "level"));
        Assert.Equal("#12BB04FF", Field(s[3], "cube"));
    }

    [Fact]
    public void ArrowsAndHeadTiltSteerTheBallOnceARunIsOn()
    {
        var s = Statuses(Play("hold LeftArrow 1", "press R", "hold LeftArrow 1", "head 190", "wait 2"));
        // s[0] is taken before R, so an arrow held before a run starts must leave the ball at x 0.
        Assert.Equal(0, Number(s[0], "ball"));
        Assert.True(Number(s[2], "ball") > 1);
        // A tilt of 190 pushes the opposite way to LeftArrow. The head value is still 190 after
        // the 2-second wait, and in that time the ball must come back by more than 1 from where
        // the arrow left it.
        Assert.True(Number(s[4], "ball") < Number(s[2], "ball") - 1);
        Assert.Equal("190", Field(s[4], "rotation"));
    }

    [Fact]
    public void TheTunnelMovesAtTheCameraSpeedAndTheCameraFollowsTheBall()
    {
        var s = Statuses(Play("wait 1", "press R", "wait 2", "hold LeftArrow 1"));
        double[] Camera(string status) => Field(status, "camera").Split(',').Select(double.Parse).ToArray();
        Assert.Equal(25, Camera(s[0])[2]);
        Assert.Equal("25", Field(s[2], "speed"));
        // The camera's z must fall by 25 for each second of t between s[0] and s[2], within half a
        // unit. For example, if t rises by 2, z must end between -25.5 and -24.5.
        Assert.InRange(Camera(s[2])[2] - Camera(s[0])[2] + 25 * (Number(s[2], "t") - Number(s[0], "t")), -0.5, 0.5);
        // After steering, the camera's x must sit about 5.75 from the ball, and its y at a fixed
        // -1.08.
        Assert.InRange(Camera(s[3])[0] - Number(s[3], "ball"), 5.73, 5.77);
        Assert.Equal(-1.08, Camera(s[3])[1]);
    }

    [Fact]
    public void TheLevelsRunToTheFinishAndThenEndlessMode()
    {
        var output = Play(new[] { "press R", Park }.Concat(Repeat("wait 1", 210)).ToArray());
        var s = Statuses(output);
        var levels = s.Select(l => Field(l, "level")).Where(l => l != "-").Distinct();
        // Distinct keeps the first appearance of each label, so this checks the order in which the
        // labels come, with "-" (no label shown) dropped.
        Assert.Equal(new[] { "LEVEL 1", "LEVEL 2", "LEVEL 3", "LEVEL 4", "LEVEL 5", "FINISHED!", "ENDLESS MODE" }, levels);
        var tunnels = new[] { "#FF5279", "#C362D3", "#1B6387", "#EC6C2D", "#6E6E6E", "#000000" };
        Assert.Equal(tunnels, s.Select(l => Field(l, "tunnel")).Where(tunnels.Contains).Distinct());
        // Level 3 opens with one diamond, seven pairs of cubes, and no second one in its window.
        var diamond = s.SkipWhile(l => Field(l, "level") != "LEVEL 3").SkipWhile(l => Field(l, "level") == "LEVEL 3").Take(3);
        // These are the three statuses right after the block of LEVEL 3 statuses ends, so the cube
        // count is read just after the label is cleared.
        Assert.Equal(14, diamond.Max(l => Number(l, "cubes")));
        // The music level drops to 0.65 when FINISHED! shows and is back at 1.00 by the last
        // status in endless mode.
        Assert.Equal("0.65", Field(s.First(l => Field(l, "level") == "FINISHED!"), "music"));
        Assert.Equal("1.00", Field(s.Last(), "music"));
        var lines = Lines(output).ToList();
        Assert.True(lines.IndexOf("sound: tada") < lines.IndexOf("sound: gong"));
        var endless = lines.SkipWhile(l => Field(l, "level") != "ENDLESS MODE").ToList();
        Assert.Contains(endless, l => l.Contains(" Rate: "));
        // In endless mode the cube colour must take at least five different values over the
        // statuses left.
        Assert.True(endless.Where(l => l.StartsWith("t=")).Select(l => Field(l, "cube")).Distinct().Count() >= 5);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void CubesComeFromThePoolAndGoBackAfterTheirLifetime()
    {
        var s = Statuses(Play(new[] { "press R", Park }.Concat(Repeat("wait 1", 31)).ToArray()));
        // Thirty-one one-second waits after Park reach the gap after level 1. Somewhere before
        // that, more than five cubes must have been out at the same time.
        Assert.Contains(s, l => Number(l, "cubes") > 5);
        // Between level 1's last cube and level 2's first ring.
        Assert.Equal("0", Field(s.Last(), "cubes"));
    }

    [Fact]
    public void ACubeHittingTheBallLosesTheRun()
    {
        // Plays again after each lose until a lose comes while a coin is out.
        using var game = new Session();
        var before = game.Send("press R")[^1];
        var lose = game.Send("wait 0.05");
        bool Lost() => Field(lose[^1], "canvas").Contains("PlayAgain");
        // before always holds the status printed just before the latest 0.05-second wait, so when
        // the loop stops it shows the coin that was out a moment before the lose. A lose with no
        // coin out is answered with R to start a new run. The loop stops after 5000 waits in all,
        // that is 250 seconds of waiting.
        for (var waits = 1; waits < 5000 && !(Lost() && Field(before, "coins") != "0"); waits++)
        {
            before = Lost() ? game.Send("press R")[^1] : lose[^1];
            lose = game.Send("wait 0.05");
        }
        Assert.Contains("sound: lose", lose);
        var s = lose[^1];
        Assert.NotEqual("0", Field(before, "coins"));
        // A lose must show the play-again canvas over the score, clear every cube, item and coin,
        // dim the light to #454545 and turn the music down to 0.75.
        Assert.Equal("ScoreCanvas,PlayAgainCanvas", Field(s, "canvas"));
        Assert.Equal("0", Field(s, "cubes"));
        Assert.Equal("0", Field(s, "items"));
        Assert.Equal("0", Field(s, "coins"));
        Assert.Equal("#454545,1.00", Field(s, "light"));
        Assert.Equal("0.75", Field(s, "music"));
        // After a lose, a held arrow must not move the ball, and the score must not rise during a
        // wait.
        Assert.Equal(Field(s, "ball"), Field(game.Send("hold LeftArrow 1")[^1], "ball"));
        Assert.Equal(Field(s, "score"), Field(game.Send("wait 1")[^1], "score"));
    }

    [Fact]
    public void RAfterALoseRestoresTheLookAndPlaysAgainFromLevelOne()
    {
        // With no Park, the first run is lost within the 30 seconds, so the second R is a
        // play-again press.
        var s = Statuses(Play("press R", "wait 30", "press R", "wait 4"));
        Assert.Equal("ScoreCanvas", Field(s[2], "canvas"));
        Assert.Equal("#FF5279", Field(s[2], "tunnel"));
        Assert.Equal("#1AFF07FF", Field(s[2], "cube"));
        Assert.Equal("#FF9FBD", Field(s[2], "sky"));
        Assert.Equal("#FFFFFF,1.00", Field(s[2], "light"));
        Assert.Equal("1.00", Field(s[2], "music"));
        Assert.Equal("25", Field(s[2], "speed"));
        Assert.Equal("LEVEL 1", Field(s[3], "level"));
        // At speed 25 the score grows by about 25 m a second, so 4 seconds gives at most about 100
        // m. A score in this range shows the count restarted instead of carrying on from the lost
        // run.
        Assert.InRange(Number(s[3], "score"), 90, 101);
    }

    [Fact]
    public void RDuringARunPausesAndResumes()
    {
        var s = Statuses(Play("press R", "wait 3", "press R", "wait 2", "press R", "wait 1"));
        Assert.EndsWith(" paused", s[2]);
        Assert.Equal("ScoreCanvas,ResumeGameCanvas", Field(s[2], "canvas"));
        // Pausing lowers the light's intensity from 1.00 to 0.60 and the music to 0.75. Resuming
        // must bring both back.
        Assert.Equal("#FFFFFF,0.60", Field(s[2], "light"));
        Assert.Equal("0.75", Field(s[2], "music"));
        // s[3] comes after a 2-second wait while paused, so t and the score must be the same as in
        // s[2].
        Assert.Equal(Field(s[2], "t"), Field(s[3], "t"));
        Assert.Equal(Field(s[2], "score"), Field(s[3], "score"));
        Assert.DoesNotContain("paused", s[4]);
        Assert.Equal("ScoreCanvas", Field(s[4], "canvas"));
        Assert.Equal("#FFFFFF,1.00", Field(s[4], "light"));
        Assert.Equal("1.00", Field(s[4], "music"));
        Assert.True(Number(s[5], "t") > Number(s[4], "t"));
    }

    [Fact]
    public void TheScoreCountsTheBestIsKeptAndBeatingItAfterALosePlaysTheRecord()
    {
        var directory = NewDirectory();
        // The same directory is used for both plays, so the second process sees the best score the
        // first one saved.
        var output = PlayIn(directory, "press R", "wait 2", "wait 30", "press R", Park, "wait 30");
        var s = Statuses(output);
        // Two seconds at 25 m a second gives about 50 m, and the best score must follow the score
        // during the first run.
        Assert.InRange(Number(s[1], "score"), 49, 51);
        Assert.Equal(Field(s[1], "score"), Field(s[1], "best"));
        var lines = Lines(output).ToList();
        Assert.Single(lines, "sound: record");
        // The record sound must play once only, after the first lose.
        Assert.True(lines.IndexOf("sound: lose") < lines.IndexOf("sound: record"));
        Assert.True(Number(s[5], "best") > Number(s[2], "best"));
        // A new process that only waits 0.1 s must already show the improved best score.
        Assert.Equal(Field(s[5], "best"), Field(Statuses(PlayIn(directory, "wait 0.1"))[0], "best"));
    }

    [Fact]
    public void ItemsDropDuringALevelLightningAndSpeedTakingTurns()
    {
        var output = Play(new[] { "press R", Park }.Concat(Repeat("wait 1", 30)).ToArray());
        Assert.Contains(Statuses(output), l => Field(l, "items") == "1");
        var drops = Lines(output).Where(l => l == "sound: lightning" || l == "sound: speed").ToArray();
        // Drops count only the two item sounds. The first two drops must be lightning and then
        // speed.
        Assert.Equal(new[] { "sound: lightning", "sound: speed" }, drops.Take(2));
        // Each drop must differ from the one before it, so the two kinds take turns.
        Assert.All(drops.Zip(drops.Skip(1)), pair => Assert.NotEqual(pair.First, pair.Second));
    }

    [Fact]
    public void LightningClearsTheCubesAndFlashesTheLight()
    {
        // The 0.02-second steps, 18 seconds in all, give a status close enough to the lightning
        // sound to catch the flash at intensity 3.00.
        var output = Play(new[] { "press R", Park }.Concat(Repeat("wait 0.02", 900)).ToArray());
        var s = Statuses(output).ToList();
        var flash = StatusAfter(output, l => l == "sound: lightning");
        Assert.Equal("#FFFFFF,3.00", Field(flash, "light"));
        Assert.True(Number(flash, "cubes") <= 1);
        // Ten waits after the flash, 0.2 s later, the intensity has fallen to 1.20 and is still
        // above the normal 1.00.
        Assert.Equal("#FFFFFF,1.20", Field(s[s.IndexOf(flash) + 10], "light"));
    }

    [Fact]
    public void InvincibleSpeedBoostsForThreeAndAHalfSecondsThenRestores()
    {
        var s = Statuses(Play(new[] { "press R", Park }.Concat(Repeat("wait 0.25", 113)).ToArray()));
        // The status tag reads InvincibleSpeed while the boost lasts and Ball again afterwards.
        var boost = s.First(l => Field(l, "tag") == "InvincibleSpeed");
        Assert.Equal("41.5", Field(boost, "speed"));
        Assert.Equal("#3799C1", Field(boost, "tunnel"));
        Assert.Equal("#9FCBFF", Field(boost, "sky"));
        Assert.Equal("#12BB0499", Field(boost, "cube"));
        var after = s.SkipWhile(l => l != boost).First(l => Field(l, "tag") == "Ball");
        // With 0.25-second steps, the first status after the tag returns to Ball must come within
        // one step of 3.5 s after the boost.
        Assert.InRange(Number(after, "t") - Number(boost, "t"), 3.25, 3.75);
        Assert.Equal("25", Field(after, "speed"));
        Assert.Equal("#FF5279", Field(after, "tunnel"));
        Assert.Equal("#FF9FBD", Field(after, "sky"));
        Assert.Equal("#12BB04FF", Field(after, "cube"));
    }

    [Fact]
    public void CoinsAppearOnlyDuringARunAndChimeWhenTheBallMeetsOne()
    {
        var output = Play(new[] { "wait 6", "press R", Park }.Concat(Repeat("wait 1", 8)).ToArray());
        var s = Statuses(output);
        // s[0] comes after 6 seconds before any run has started, so no coin may be out then.
        Assert.Equal("0", Field(s[0], "coins"));
        Assert.Contains(s, l => Field(l, "coins") == "1");
        Assert.Contains("sound: chime", output);
    }
}
