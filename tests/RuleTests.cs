/*
 * Each fact plays the example in a new process and reads the status lines. Head tilts are compared
 * across seven separate games, and endless-mode rates are read from the printed rate lines.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game;

// The rules that the jobs rest on, played through the example.
public class RuleTests
{
    [Fact]
    public void HeadTiltPushesHarderBandByBandAndNotNearLevel()
    {
        var ball = new[] { 183f, 176f, 175f, 173f, 170f, 160f, 185f }
            .ToDictionary(angle => angle, angle => Number(Statuses(Play("press R", "head " + angle, "wait 1"))[2], "ball"));
        // Each angle gets its own game, and the ball's x is read 1 second after the tilt. At 183,
        // near level, the ball must not move.
        Assert.Equal(0, ball[183]);
        Assert.Equal(ball[175], ball[176]);
        // 175 and 176 must push alike. Each larger tilt away from 180 must push further, down to
        // 160.
        Assert.True(0 < ball[175] && ball[175] < ball[173] && ball[173] < ball[170] && ball[170] < ball[160]);
        // 185 must push exactly as far as 175, but the other way.
        Assert.Equal(-ball[175], ball[185]);
    }

    [Theory]
    [InlineData("ButtonA")]
    [InlineData("Tap")]
    public void TheButtonsStartARunAsRDoes(string button)
    {
        var s = Statuses(Play("press " + button, "wait 1"));
        // After 1 second the head-tilt icon must be on, just as after R.
        Assert.Equal("ScoreCanvas,TurnHeadIcon", Field(s[1], "canvas"));
    }

    [Fact]
    public void EndlessRatesShrinkToTheirFloorsAndNoFurther()
    {
        // Seventy 10-second waits, 700 seconds in all, give the rates time to reach their floors.
        var output = Play(new[] { "press R", Park }.Concat(Repeat("wait 10", 70)).ToArray());
        var rates = new Dictionary<string, double> { ["RandomCube"] = 0.075, ["ZZ"] = 1.3, ["SE"] = 1.6 };
        foreach (var (name, floor) in rates)
        {
            var printed = Regex.Matches(output, name + " Rate: ([0-9.E-]+)").Select(m => double.Parse(m.Groups[1].Value)).ToArray();
            // Each rate's printed values must never rise from one print to the next.
            Assert.Equal(printed.OrderByDescending(r => r), printed);
            // The last printed value must equal the floor to four decimal places.
            Assert.Equal(floor, printed.Last(), 4);
        }
    }
}
