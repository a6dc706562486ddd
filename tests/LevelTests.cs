/*
 * Each test reaches level1 through the menu with Game.Start and Game.Level1, then drives it with
 * commands or by moving objects and calling Engine.Step. It reads back velocities, positions,
 * texts, animator states, saved settings and the sound lines in Engine.events. Settings a test
 * needs are set after Game.Start has wiped them and before Level1 loads the level, so the level
 * reads them. Engine.events is cleared just before the steps whose sounds are checked, so only
 * those steps' lines remain.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The jobs of the level scenes, L1 to L11 in JOBS.md.
public class LevelTests
{
    static Vector2 Velocity() => Game.Find<Rigidbody2D>("bub1").velocity;
    /// <summary>
    /// Program.Show reports alpha above 0 as shown, so the tests compare against 1 for a visible
    /// blow and 0 for a hidden one.
    /// </summary>
    static float Shown(string blow) => Game.Find<SpriteRenderer>(blow).color.a;

    /// <summary>
    /// Both ends of a range must be within 0.05 of the expected ends: with bounds (-2.2, 2.1), a
    /// seen low of -2.23 passes and -2.26 fails.
    /// </summary>
    static void Near((float low, float high) bounds, (float low, float high) seen)
    {
        Assert.InRange(seen.low, bounds.low - 0.05f, bounds.low + 0.05f);
        Assert.InRange(seen.high, bounds.high - 0.05f, bounds.high + 0.05f);
    }

    [Fact]
    public void L1_TheBubbleRises_KeysMoveIt_TapsBlowItAwayFromTheTappedHalf()
    {
        Game.Start();
        Game.Level1();
        // Level1 has already run frames through its clicks, so the bubble is rising at exactly 2
        // before any input.
        Assert.Equal(2, Velocity().y);
        // A tap sets the mouse position and press, then runs two frames; a tap at x 100 pushes the
        // bubble right and shows blowRight.
        Game.Do("tap 100 100");
        Assert.True(Velocity().x > 0);
        Assert.Equal(1, Shown("blowRight"));
        // After 0.25 seconds blowRight is hidden again.
        Game.Do("wait 0.25");
        Assert.Equal(0, Shown("blowRight"));
        var before = Velocity();
        // A tap at x 600 lowers the sideways velocity and shows blowLeft instead.
        Game.Do("tap 600 100");
        Assert.True(Velocity().x < before.x);
        Assert.Equal(1, Shown("blowLeft"));
        before = Velocity();
        // A tap at height 1200 leaves the velocity exactly as it was.
        Game.Do("tap 100 1200");
        Assert.Equal(before, Velocity());
        var x = Game.Position("bub1").x;
        Game.Do("key left 0.5");
        Assert.True(Game.Position("bub1").x < x - 0.9f);
        // Holding up for 0.1 seconds raises the upward speed above the starting 2.
        Game.Do("key up 0.1");
        Assert.True(Velocity().y > 2);
    }

    [Fact]
    public void L2_OnePointEveryTenthOfASecond()
    {
        Game.Start();
        Game.Level1();
        Game.Do("wait 1");
        // About 10 points come from 1 second; the pattern allows 9 to 11 because the frames do not
        // end exactly on the second, and the label is Portuguese because the fresh settings have
        // language 0.
        Assert.Matches("^Pontuação: (9|10|11)$", Game.Text("scoreText"));
    }

    [Fact]
    public void L3_ASoapBarAddsTenAndIsCounted_ASawTakesNone()
    {
        Game.Start();
        var menu = Game.Level1();
        Game.Do("wait 1.5");
        // The score is taken just before the half second in which soap_bar0 is reached.
        int score = menu.score;
        Engine.events.Clear();
        Game.Do("wait 0.5");
        Assert.Null(GameObject.Find("soap_bar0"));
        // 14 to 16 is 10 for the bar plus about 5 for half a second at one point per tenth.
        Assert.InRange(menu.score - score, 14, 16);
        Assert.Equal("1/35", Game.Text("soapCountTextT"));
        Assert.Contains("plustext plays plus", Engine.events);
        Assert.Contains("Soapbars plays soap at volume 1", Engine.events);
        Assert.Equal(0.7f, Game.Position("plustext").x);
        // soap_bar32 still exists while SawMovingY is above it, so the saw has not taken it.
        Assert.True(Game.Position("SawMovingY").y > Game.Position("soap_bar32").y);
        Assert.NotNull(GameObject.Find("soap_bar32"));
    }

    [Fact]
    public void L4_CandySendsTheBubbleUpAtItsSpeedAndAddsPoints_ASawTakesNone()
    {
        Game.Start();
        var menu = Game.Level1();
        var saw = GameObject.Find("SawMovingXY").transform;
        // With the saw placed on candy2 for one step, candy2 must still exist.
        saw.position = Game.Position("candy2");
        Engine.Step();
        Assert.NotNull(GameObject.Find("candy2"));
        // The saw is moved far off so it stays out of the candy checks that follow.
        saw.position = new Vector3(2, 100, 0);
        foreach (var (candy, speed, points) in new[] { ("candy1", 3, 147), ("candy2", 4, 222) })
        {
            int score = menu.score;
            var place = Game.Position(candy);
            // The bubble is placed on each candy and one step is run, so the candy is taken in
            // that single frame.
            GameObject.Find("bub1").transform.position = place;
            Engine.Step();
            Assert.Null(GameObject.Find(candy));
            Assert.Equal(new Vector2(0, speed), Velocity());
            // The extra point allows for one tenth-of-a-second tick that may land in the same
            // step.
            Assert.InRange(menu.score - score, points, points + 1);
            Assert.Equal(place.x + 0.8f, Game.Position("plustext1").x);
            Assert.Equal("plus1", Game.Find<Animator>("plustext1").state);
        }
    }

    [Fact]
    public void L5_SawsSpinAndTheMovingKindsGoBackAndForthBetweenTheirBounds()
    {
        Game.Start();
        Game.Level1();
        var saws = new[] { "SawMoving", "SawMovingY", "SawMovingXY", "SawMovingYX" }.Select(GameObject.Find).ToArray();
        var low = saws.Select(s => s.transform.position).ToArray();
        var high = saws.Select(s => s.transform.position).ToArray();
        // The lows and highs start at each saw's first position and widen over 600 frames, long
        // enough for each moving saw to reach both ends.
        for (int frame = 0; frame < 600; frame++)
        {
            Engine.Step();
            for (int i = 0; i < saws.Length; i++)
            {
                var p = saws[i].transform.position;
                low[i] = new Vector3(Math.Min(low[i].x, p.x), Math.Min(low[i].y, p.y), 0);
                high[i] = new Vector3(Math.Max(high[i].x, p.x), Math.Max(high[i].y, p.y), 0);
            }
        }
        // A nonzero z angle on the first saw means it has turned.
        Assert.NotEqual(0, saws[0].transform.eulerAngles.z);
        Near((-2.2f, 2.1f), (low[0].x, high[0].x));
        Near((13.8f, 18.1f), (low[1].y, high[1].y));
        Near((36f, 39.1f), (low[2].y, high[2].y));
        Near((-3.8f, -0.7f), (low[3].x, high[3].x));
    }

    [Fact]
    public void L6_ABorderPopsTheBubble_TheEndScreenShowsTheScoreAndTheBest()
    {
        Game.Start();
        // A saved best of 2 stars and 7 bars should appear on the end screen, while the high score
        // has no earlier value.
        PlayerPrefs.SetInt("level1Stars", 2);
        PlayerPrefs.SetInt("level1maxCandy", 7);
        var menu = Game.Level1();
        Engine.events.Clear();
        // Holding left for 2 seconds carries the bubble into the border.
        Game.Do("key left 2");
        Assert.Null(GameObject.Find("bub1"));
        Assert.Contains("Camera plays lose at volume 1", Engine.events);
        Assert.False(Game.Find<UnityEngine.UI.Button>("btResume").interactable);
        Assert.Equal("Score: " + menu.score, Game.Text("finalScoreText"));
        // The best score equals this run's score because no high score was saved before.
        Assert.Equal("Pontuação Máxima: " + menu.score, Game.Text("HighScore"));
        Assert.Equal(menu.score, PlayerPrefs.GetInt("level1highScore"));
        Assert.Equal("2/3", Game.Text("starsCountTextH"));
        Assert.Equal("7/35", Game.Text("soapCountTextH"));
    }

    [Fact]
    public void L7_TheBabyWins_StarsAreKeptWhenNotBetter_TheScoreIsCountedUp()
    {
        Game.Start();
        PlayerPrefs.SetInt("level1Stars", 3);
        var menu = Game.Level1();
        Game.Do("wait 30");
        Assert.Contains("Camera plays win at volume 1", Engine.events);
        Assert.Equal("soap_stars2", Game.Find<Animator>("soap_stars").state);
        // This run earns 2 stars and 25 of 35 bars, while the saved 3 stars stay because 2 is not
        // better.
        Assert.Equal("2/3", Game.Text("starsCountText"));
        Assert.Equal("25/35", Game.Text("soapCountText"));
        Assert.Equal(3, PlayerPrefs.GetInt("level1Stars"));
        Assert.Equal("Score: " + menu.score, Game.Text("finalScoreText"));
    }

    [Theory]
    [InlineData(599, "soap_stars1", 1)]
    [InlineData(829, "soap_stars2", 2)]
    [InlineData(830, "ThreeStars", 3)]
    public void StarRule(int score, string animation, int stars)
    {
        Game.Start();
        var menu = Game.Level1();
        // The score is set and GameWin is called directly, with no frames in between, so only the
        // thresholds decide: 599 gives 1 star, 829 gives 2 and 830 gives 3.
        menu.score = score;
        menu.GameWin();
        Assert.Equal(animation, Game.Find<Animator>("soap_stars").state);
        Assert.Equal(stars, PlayerPrefs.GetInt("level1Stars"));
    }

    [Fact]
    public void L8_PauseStopsTheGameUntilResume()
    {
        Game.Start();
        Game.Level1();
        Game.Do("click PauseButton");
        Assert.True(Game.Find<UnityEngine.UI.Button>("btResume").interactable);
        float y = Game.Position("bub1").y;
        Game.Do("wait 1");
        // While paused, a second of waiting leaves the bubble's height unchanged.
        Assert.Equal(y, Game.Position("bub1").y);
        Game.Do("click btResume", "wait 0.5");
        Assert.Null(GameObject.Find("canvasEnd"));
        // Half a second at speed 2 gives about 1 unit, so the rise must be more than 0.9.
        Assert.True(Game.Position("bub1").y > y + 0.9f);
    }

    [Fact]
    public void L9_ReloadRestarts_NextNeedsStars_MenuOpensTheLevelList()
    {
        Game.Start();
        Game.Level1();
        // With no stars saved, Next on the end screen leaves the end canvas up.
        Game.Do("key right 2", "click btNext");
        Assert.NotNull(GameObject.Find("canvasEnd"));
        Game.Do("click btReload");
        Assert.Equal("level1", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("bub1"));
        // One saved star for level1 is enough for Next to load level2.
        PlayerPrefs.SetInt("level1Stars", 1);
        Game.Do("wait 1", "click PauseButton", "click btNext");
        Assert.Equal("level2", SceneManager.GetActiveScene().name);
        Game.Do("click PauseButton", "click btMenu");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("levelCanvas"));
    }

    [Fact]
    public void L10_TheSoundButtonMutesAndUnmutes_ALevelStartedMutedIsSilent()
    {
        Game.Start();
        Game.Level1();
        Game.Do("click SoundButton");
        Assert.Equal(0, Game.Find<AudioSource>("Camera").volume);
        Assert.Equal(0, Game.Find<AudioSource>("Soapbars").volume);
        Assert.Equal("soundDisabled", Game.Find<UnityEngine.UI.Image>("SoundButton").sprite.name);
        Game.Do("click SoundButton");
        Assert.Equal(1, Game.Find<AudioSource>("Camera").volume);
        Assert.Equal(1, PlayerPrefs.GetFloat("soundVolume"));
        Game.Do("click SoundButton", "click PauseButton", "click btReload");
        // A level reloaded while muted starts with its sources at 0 and the disabled sprite.
        Assert.Equal(0, Game.Find<AudioSource>("Score").volume);
        Assert.Equal(0, Game.Find<AudioSource>("Soapbars").volume);
        Assert.Equal("soundDisabled", Game.Find<UnityEngine.UI.Image>("SoundButton").sprite.name);
    }

    [Fact]
    public void L11_TheLowestBackgroundLayerMovesAboveTheHighest()
    {
        Game.Start();
        Game.Level1();
        Game.Do("wait 12");
        // After 12 seconds layer0 is at 30, above layer1 at 10 and layer2 at 20.
        Assert.Equal(new[] { 30f, 10, 20 }, Enumerable.Range(0, 3).Select(i => Game.Position("layer" + i).y));
    }
}
