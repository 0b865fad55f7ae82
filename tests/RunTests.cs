/*
 * Plays the start screen and the run through the commands a player would use. These are waits,
 * clicks on buttons named by script and method, screen taps, and Steer, which taps lanes frame by
 * frame to avoid or hit deadly tiles. Assertions read the live scene objects, the game state,
 * texts and saved preferences. Most tests first call ToGame, which waits out the start screen and
 * begins a run.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start screen and the run, played through the example's commands.</summary>
public class RunTests : Play
{
    [Fact]
    public void StartScreenFadesTheLogoThenStartsTheGame()
    {
        // The start button stays hidden one second in and is shown by three seconds in.
        Do("wait 1");
        Assert.False(Shown("UIStart.OnChangeScene"));
        Do("wait 2");
        Assert.True(Shown("UIStart.OnChangeScene"));
        // No UninstInfo text is found, so Text gives null.
        Assert.Null(Text("UninstInfo"));
        // GoGuide hides the starBG object. The start button then brings in the game manager and an
        // active ball.
        Do("click UIStart.GoGuide");
        Assert.False(Object("starBG").activeSelf);
        Do("click UIStart.OnChangeScene");
        Assert.NotNull(GameManager._intance);
        Assert.True(Object("Ball").activeInHierarchy);
    }

    [Fact]
    public void RunDropsTheBallInThenPlaysMusicAndCountsDistance()
    {
        Do("wait 3");
        // At 0.2 seconds the ball is still dropping in (BEFORE_START), yet the music has already
        // started. By one second the run is PLAYING, with the ball resting at y 0.75.
        string music = Do("click UIStart.OnChangeScene", "wait 0.2");
        Assert.Equal(GameControlState.BEFORE_START, State);
        Assert.Contains("music: bg_music", music);
        Do("wait 0.8");
        Assert.Equal(GameControlState.PLAYING, State);
        Assert.Equal(0.75f, Ball.transform.position.y);
        Do("wait 1");
        // A second later the ball has moved 15 to 25 units. The score reads its whole z plus 9 or
        // 10, for example 27 or 28 at z 18.4.
        float z = Ball.transform.position.z;
        Assert.InRange(z, 15, 25);
        Assert.InRange(int.Parse(Text("scoreText")), (int)z + 9, (int)z + 10);
    }

    [Fact]
    public void FloorLeapfrogsRecolouredWithASafeTileInEveryRow()
    {
        ToGame();
        // Steer(true, 300) keeps the ball alive up to z 300. The message reports where it died if
        // it didn't get there.
        Steer(true, 300);
        Assert.True(Ball.transform.position.z >= 300, "the ball died at " + Ball.transform.position.z);
        float ball = Ball.transform.position.z;
        // The six slabs plane1 to plane6 must form one chain 20 units apart, such as 260, 280, …,
        // 360. The rearmost must lie within 45 units behind the ball.
        var slabs = Enumerable.Range(1, 6).Select(k => Object("plane" + k).transform.position.z).OrderBy(z => z).ToList();
        Assert.Equal(Enumerable.Range(0, 6).Select(k => slabs[0] + 20 * k), slabs);
        Assert.InRange(slabs[0], ball - 45, ball);
        // Every row ahead that holds any tile must have a safe 'A' tile or a coin, and at least
        // one row must hold a deadly 'B'.
        var rows = Host.RowsAhead(Ball).Where(r => r.Value.Any(c => c != '.' && c != 'W')).ToList();
        Assert.All(rows, r => Assert.Contains(r.Value, c => c == 'A' || c == '$'));
        Assert.Contains(rows, r => r.Value.Contains('B'));
        var tiles = PlayerLoop.AllObjects().Where(g => g.tag == "colorA" || g.tag == "colorB").Where(g => g.transform.parent != null && g.transform.parent.tag.StartsWith("plane")).ToList();
        // Tile heights show the floor moving through. Tiles more than 10 behind the ball have sunk
        // to −8, those 10 to 60 ahead rest at 0, and those over 100 ahead wait at 12. Coins rest
        // at 0.75, the ball's height.
        Assert.All(tiles.Where(t => t.transform.position.z < ball - 10), t => Assert.Equal(-8f, t.transform.position.y));
        Assert.All(tiles.Where(t => t.transform.position.z > ball + 10 && t.transform.position.z < ball + 60), t => Assert.Equal(0f, t.transform.position.y));
        Assert.All(tiles.Where(t => t.transform.position.z > ball + 100), t => Assert.Equal(12f, t.transform.position.y));
        var coins = PlayerLoop.AllObjects().Where(g => g.tag == "colorGold" && g.transform.parent != null && g.transform.parent.tag.StartsWith("plane")).ToList();
        Assert.All(coins.Where(c => c.transform.position.z < ball - 10), c => Assert.Equal(-8f, c.transform.position.y));
        Assert.All(coins.Where(c => c.transform.position.z > ball + 10 && c.transform.position.z < ball + 60), c => Assert.Equal(0.75f, c.transform.position.y));
        // Side posts stand at x ±7, and a wall already stands beyond z 200.
        Assert.Contains(PlayerLoop.AllObjects(), g => g.tag == "post" && Math.Abs(g.transform.position.x) == 7);
        Assert.Contains(PlayerLoop.AllObjects(), g => g.name == "wall" && g.transform.position.z > 200);
    }

    [Fact]
    public void TapsInTheLowerScreenPickTheLaneByThird()
    {
        ToGame();
        (string tap, float x)[] taps = { ("0 0", -2), ("360 1343", -2), ("361 100", 0), ("720 100", 0), ("721 100", 2), ("1079 100", 2), ("100 1344", 2), ("540 1900", 2) };
        foreach (var t in taps)
        {
            Do("tap " + t.tap, "wait 0.02");
            Assert.Equal(t.x, Ball.transform.position.x);
        }
    }

    [Fact]
    public void CoinsAddGoldToTheRunAndTheSavedTotal()
    {
        ToGame();
        Steer(true, 400);
        int coins = Coins;
        // Coins picked up are saved straight into TotalGoldNum, which the HUD shows. Because the
        // total started at zero, the result screen's run gold equals it.
        Assert.True(coins > 0);
        Assert.Equal(coins.ToString(), Text("txt_totalCoin"));
        Die();
        Assert.Equal(coins + "", Text("textCurGold"));
    }

    [Fact]
    public void WallsSpeedUpRecolourAndBurst()
    {
        ToGame();
        Steer(true, 300);
        int colour = GameManager._intance.mat_Index, posts = GameManager._intance.PostIndex;
        // This is the first trigger wall ahead. Passing it must set speed 22, change the colour
        // index and post set, recolour the background and the 'B' tiles (material "B" plus index)
        // and leave a collision burst. 50 units on, that wall is gone.
        float wall = PlayerLoop.AllObjects().First(g => g.name == "wall" && g.GetComponent<Collider>().isTrigger).transform.position.z;
        Steer(true, wall + 1);
        Assert.Equal(22, GameManager._intance.currentSpeed);
        Assert.NotEqual(colour, GameManager._intance.mat_Index);
        Assert.NotEqual(posts, GameManager._intance.PostIndex);
        Camera camera = Object("Main Camera").GetComponent<Camera>();
        Assert.Equal(camera.GetComponent<bgColor>().colors[GameManager._intance.mat_Index], camera.backgroundColor);
        GameObject tile = PlayerLoop.AllObjects().First(g => g.tag == "colorB" && g.transform.parent.tag.StartsWith("plane"));
        Assert.Equal("B" + GameManager._intance.mat_Index, tile.GetComponent<Renderer>().material.name);
        Assert.Contains(PlayerLoop.AllObjects(), g => g.name == "partic_collisionWall(Clone)");
        Steer(true, wall + 50);
        Assert.DoesNotContain(PlayerLoop.AllObjects(), g => g.name == "wall" && g.transform.position.z == wall);
    }

    [Fact]
    public void DeathShowsTheResultAndKeepsTheBestScoreAcrossRestarts()
    {
        // Restart with no lines gives a fresh preferences file. Its path is kept so that the same
        // file can be loaded again after quitting.
        string prefs = Restart();
        ToGame();
        Die();
        Assert.Equal(GameControlState.END, State);
        Assert.False(Object("Ball").activeSelf);
        int first = int.Parse(Text("textScore"));
        Assert.Equal(first.ToString(), Text("textBestScore"));
        // Raising BestScore by 1000 in the saved file checks that the best comes from the file and
        // isn't replaced by the lower new score.
        Do("quit");
        PlayerPrefs.SetInt("BestScore", first + 1000);
        PlayerPrefs.Save();
        Host.Start(prefs);
        ToGame();
        Die();
        Assert.Equal((first + 1000).ToString(), Text("textBestScore"));
        Assert.NotEqual(Text("textBestScore"), Text("textScore"));
        File.Delete(prefs);
    }

    [Fact]
    public void RestartPauseAndPauseSound()
    {
        // ShowPauseUI does nothing right after the start click, while the ball is still dropping
        // in. A second later it pauses.
        Do("wait 3", "click UIStart.OnChangeScene");
        Do("click SDKInteractive.ShowPauseUI");
        Assert.False(Object("pause").activeSelf);
        Do("wait 1", "click SDKInteractive.ShowPauseUI");
        Assert.Equal(GameControlState.PAUSE, State);
        float z = Ball.transform.position.z;
        // While paused, the music toggle stops and restarts the music, and the ball stays still.
        // After resuming, it moves on.
        Assert.Contains("music stops: bg_music", Do("click UIPause.ControlSound", "wait 1"));
        Assert.Equal(z, Ball.transform.position.z);
        Assert.Contains("music: bg_music", Do("click UIPause.ControlSound"));
        Do("click SDKInteractive.HidePauseUI", "wait 0.5");
        Assert.Equal(GameControlState.PLAYING, State);
        Assert.True(Ball.transform.position.z > z);
        Die();
        // On the result screen, pause does nothing. Restarting puts the ball back within 10 units
        // of the start.
        Do("click SDKInteractive.ShowPauseUI");
        Assert.False(Object("pause").activeSelf);
        Do("click SDKInteractive.OnChangeScene", "wait 1");
        Assert.Equal(GameControlState.PLAYING, State);
        Assert.InRange(Ball.transform.position.z, 0, 10);
    }
}
