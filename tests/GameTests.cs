using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a scene as the example builds it, holds keys or clicks buttons, runs frames and
// reads the scripts' state or the texts.
public class GameTests
{
    /// <summary>
    /// Collects everything written to the console during one test; the sound assertions search this
    /// text.
    /// </summary>
    readonly StringWriter console = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so this setup runs before every test.
    /// </summary>
    public GameTests()
    {
        Console.SetOut(console);
        // Held keys live in static state, so every key is released here; otherwise a key held by
        // one test would keep moving paddles in the next.
        Enum.GetValues<KeyCode>().ToList().ForEach(Input.Release);
        Scenes.Register();
    }

    /// <summary>
    /// The Null assertions rely on this giving null when no object has the name.
    /// </summary>
    static GameObject Find(string name)
    {
        return Engine.objects.Find(o => o.name == name);
    }

    static T Find<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    static string Text(string name)
    {
        return Find<TextMeshProUGUI>(name).text;
    }

    static void Click(string name)
    {
        Find<Button>(name).onClick.Invoke();
    }

    /// <summary>
    /// One frame after loading lets the scene's first update run before the test asserts; the story
    /// test expects its first letter to be typed by then.
    /// </summary>
    static void Start(int scene)
    {
        Engine.LoadScene(scene);
        Engine.Frames(1);
    }

    [Fact]
    public void MenuButtonDropsItsSoundAndOpensItsScene()
    {
        // No frame is run yet, so the click's effects are read before the scene change, which only
        // takes place at the end of the next frame.
        Engine.LoadScene(0);
        Click("Story");
        Assert.Equal(2, Find("Click(Clone)").transform.position.y);
        Engine.Frames(1);
        Assert.Equal(1, Engine.sceneIndex);
    }

    [Fact]
    public void DroppedSoundGoesAfterThreeSecondsAndQuitEndsTheGame()
    {
        Engine.LoadScene(0);
        Find<PlayAudio>("Pong").DropAudio();
        // At 60 frames a second, 180 frames is three seconds: the dropped sound is still there
        // then and gone one frame later.
        Engine.Frames(180);
        Assert.NotNull(Find("Click(Clone)"));
        Engine.Frames(1);
        Assert.Null(Find("Click(Clone)"));
        Click("Quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void StoryTypesEachLetterWithItsSoundThenContinueShows()
    {
        Start(1);
        Assert.Equal("T", Text("DialogText"));
        // "Two pads guard the arena" has 24 letters at three frames each; Start already ran one
        // frame, so 3 * 24 - 1 more frames finish the sentence.
        Engine.Frames(3 * 24 - 1);
        Assert.Equal("Two pads guard the arena", Text("DialogText"));
        Assert.False(Find("Continue").activeSelf);
        Engine.Frames(4);
        Assert.True(Find("Continue").activeSelf);
        // The count matches whole lines, so a line such as "sound: Dialog 10" would not be
        // counted.
        Assert.Equal(25, console.ToString().Split('\n').Count(line => line == "sound: Dialog 1"));
        Click("Continue");
        Assert.Contains("sound: Dialog 0", console.ToString());
        Assert.Equal("O", Text("DialogText"));
        Assert.False(Find("Continue").activeSelf);
    }

    [Fact]
    public void LastSentenceAndSkipLeadToTheMatch()
    {
        Start(1);
        // Each sentence gets 100 frames, enough to finish typing, before Continue; the third
        // Continue ends the story.
        for (int sentence = 0; sentence < 3; sentence++)
        {
            Engine.Frames(100);
            Click("Continue");
        }
        Engine.Frames(1);
        Assert.Equal(6, Engine.sceneIndex);
        // The scene is loaded again to check that Skip reaches the same match scene.
        Start(1);
        Click("Skip");
        Engine.Frames(1);
        Assert.Equal(6, Engine.sceneIndex);
    }

    [Fact]
    public void MatchStartsAtFullHealthWithItsClockAndBars()
    {
        Start(6);
        Assert.Equal(new[] { "50", "Stamina: 0/5", "50", "Stamina: 0/5", " 1:59 " }, new[] { "UpHealth", "UpStamina", "DownHealth", "DownStamina", "Clock" }.Select(Text));
        // 125.5 seconds reads " 2:05 ", so the clock shows whole minutes and seconds.
        Find<GameManager>("GameManager").time = 125.5f;
        GameManager.upPadPower = 2;
        GameManager.downPadScore = 25;
        Engine.Frames(1);
        Assert.Equal(" 2:05 ", Text("Clock"));
        // A power of 2 out of a stamina of 5 gives a bar scale of 2 / 5 = 0.4, and a score of 25
        // out of 50 gives a health bar of 0.5.
        Assert.Equal(0.4f, Find("UpStaminaBar").transform.localScale.x, 3);
        Assert.Equal(0.5f, Find("DownHealthBar").transform.localScale.x, 3);
        GameManager.downPadScore = 60;
        Engine.Frames(1);
        // A score of 60 would give 1.2, but the bar stays at 0.5.
        Assert.Equal(0.5f, Find("DownHealthBar").transform.localScale.x, 3);
    }

    [Fact]
    public void PaddlesMoveOnTheirKeys()
    {
        Start(6);
        Input.Hold(KeyCode.D);
        Input.Hold(KeyCode.LeftArrow);
        // After 30 frames the up pad is expected at x = 4 and the down pad at x = -4, so D moves
        // the up pad right and the left arrow moves the down pad left.
        Engine.Frames(30);
        Assert.Equal(4, Find("UpPad").transform.position.x, 3);
        Assert.Equal(-4, Find("DownPad").transform.position.x, 3);
    }

    [Fact]
    public void PaddleStopsAtTheEdgeButComesBack()
    {
        Start(6);
        Find("UpPad").transform.position = new Vector3(8, 4, 0);
        Input.Hold(KeyCode.D);
        Engine.Frames(10);
        // Held against the edge at x = 8, the pad does not move past it; the next check shows it
        // is not stuck there.
        Assert.Equal(8, Find("UpPad").transform.position.x, 3);
        Input.Release(KeyCode.D);
        Input.Hold(KeyCode.A);
        Engine.Frames(1);
        Assert.True(Find("UpPad").transform.position.x < 8);
    }

    [Fact]
    public void BallBouncesOffPadAndStatusStrip()
    {
        Start(6);
        GameObject ball = Find("Ball");
        BallMovement movement = ball.GetComponent<BallMovement>();
        // Just below the up pad; the bounce turns the ball downwards and gives that pad one power.
        ball.transform.position = new Vector3(0.5f, 3.6f, 0);
        Engine.Frames(3);
        Assert.Equal(-1, movement.direction.y);
        Assert.Equal(0.567f, movement.direction.x, 3);
        Assert.Equal(1, GameManager.upPadPower);
        Assert.Contains("sound: Ball 0", console.ToString());
        // Near the bottom status strip, the bounce costs the down pad five, from 50 to 45.
        ball.transform.position = new Vector3(5, -4.3f, 0);
        Engine.Frames(3);
        Assert.Equal(45, GameManager.downPadScore);
        Assert.Equal(1, movement.direction.y);
        Assert.Contains("sound: Ball 1", console.ToString());
        // At x = 9 the ball is past the right wall and must turn back and stay inside topRight.
        ball.transform.position = new Vector3(9, 0, 0);
        Engine.Frames(1);
        Assert.True(movement.direction.x < 0);
        Engine.Frames(10);
        Assert.True(ball.transform.position.x < GameManager.topRight.x);
        // A fireball copied onto the ball is expected to be gone after one frame.
        UnityEngine.Object.Instantiate(Find("FireBall"), ball.transform.position, Quaternion.identity);
        Engine.Frames(1);
        Assert.Null(Find("FireBall(Clone)"));
    }

    [Fact]
    public void BallLeavingAPadIsNotBouncedAgain()
    {
        Start(6);
        BallMovement movement = Find<BallMovement>("Ball");
        // The ball starts at the down pad already moving up, so it must keep its direction and
        // give no power.
        movement.direction = new Vector2(0.5f, 1);
        Find("Ball").transform.position = new Vector3(0, -4, 0);
        Engine.Frames(1);
        Assert.Equal(1, movement.direction.y);
        Assert.Equal(0.5f, movement.direction.x);
        Assert.Equal(0, GameManager.downPadPower);
    }

    [Fact]
    public void FullStaminaShowsTheArrowThatFiresOnItsKey()
    {
        Start(6);
        // A full stamina of 5 is spent at once: the power drops to 0 and the arrow appears.
        GameManager.upPadPower = 5;
        Engine.Frames(1);
        Assert.Equal(0, GameManager.upPadPower);
        Assert.All(Find("TopArrow").GetComponentsInChildren<Renderer>(), renderer => Assert.True(renderer.enabled));
        Input.Hold(KeyCode.LeftShift);
        Engine.Frames(1);
        Assert.NotNull(Find("FireBall(Clone)"));
        Assert.False(Find<Renderer>("TopArrow").enabled);
        Assert.Contains("sound: TopArrow 0", console.ToString());
    }

    [Fact]
    public void ArrowFollowsItsPadSwingsOverItsHalfAndFiresAfterFiveSeconds()
    {
        Start(6);
        Find("DownPad").transform.position = new Vector3(3, -4, 0);
        GameManager.downPadPower = 5;
        // Five seconds at 60 frames a second is 300 frames; after 299 no fireball is out, and
        // three more frames fire one.
        for (int frame = 0; frame < 299; frame++)
        {
            Engine.Frames(1);
            // The upward half, give or take the frame's step that turns it back.
            Assert.InRange((Find("BottomArrow").transform.rotation.eulerAngles.z + 2) % 360, 0, 184);
        }
        Assert.Equal(3, Find("BottomArrow").transform.position.x, 3);
        Assert.Null(Find("FireBall(Clone)"));
        Engine.Frames(3);
        Assert.NotNull(Find("FireBall(Clone)"));
    }

    [Theory]
    [InlineData(KeyCode.LeftShift, 40, 55)]
    [InlineData(KeyCode.RightShift, 55, 40)]
    public void FireballCostsThePadItHitsTenAndGivesTheOtherFive(KeyCode key, int down, int up)
    {
        Start(6);
        // The ball is moved to the far left so it does not meet the fireball.
        Find("Ball").transform.position = new Vector3(-8, 0, 0);
        // Left shift fires from the up pad and hits the down pad: 50 - 10 = 40 for it and 50 + 5 =
        // 55 for the up pad; right shift gives the reverse.
        GameManager.upPadPower = key == KeyCode.LeftShift ? 5 : 0;
        GameManager.downPadPower = key == KeyCode.RightShift ? 5 : 0;
        Input.Hold(key);
        Engine.Frames(60);
        Assert.Equal(down, GameManager.downPadScore);
        Assert.Equal(up, GameManager.upPadScore);
        Assert.Null(Find("FireBall(Clone)"));
    }

    [Theory]
    [InlineData(0, 50, 100, "Player One Has Won!")]
    [InlineData(50, 0, 100, "Player Two Has Won!")]
    [InlineData(30, 30, 0, "It's a Draw! You Both Are Pathetic!")]
    public void MatchEndShowsWhoWonAndBackReturnsToTheMenu(int down, int up, float time, string result)
    {
        Start(6);
        GameManager.downPadScore = down;
        GameManager.upPadScore = up;
        Find<GameManager>("GameManager").time = time;
        // Two frames let the match notice the result and then show it.
        Engine.Frames(2);
        Assert.Equal(result, Text("ResultText"));
        Click("Back");
        Engine.Frames(1);
        Assert.Equal(0, Engine.sceneIndex);
    }

    [Fact]
    public void PongPlayersScoreOffTheBallUntilTheClockRunsOut()
    {
        Start(2);
        Assert.Equal("Time-00:30", Text("Time"));
        Engine.Frames(1);
        Rigidbody2D pong = Find<Rigidbody2D>("Pong(Clone)");
        // The pong ball starts with a velocity of 5 on both axes one frame after the scene loads.
        Assert.Equal(5, pong.velocity.x);
        Assert.Equal(5, pong.velocity.y);
        Engine.Frames(100);
        Assert.Equal("Score: 1", Text("TopScore"));
        Assert.Equal("Stamina: 1/10", Text("TopStamina"));
        Assert.True(pong.velocity.y < 0);
        Input.Hold(KeyCode.RightArrow);
        Engine.Frames(12);
        Assert.Equal(1, Find("PlayerOne").transform.position.x, 3);
        // Thirty seconds of frames run the timer down, which opens scene 5.
        Engine.Frames(30 * 60);
        Assert.Equal(5, Engine.sceneIndex);
    }

    [Fact]
    public void PongPlayersStayWithinTheirBounds()
    {
        Start(2);
        Find("PlayerTwo").transform.position = new Vector3(6.2f, 3.5f, 0);
        Find("PlayerOne").transform.position = new Vector3(-7.4f, -3.5f, 0);
        Input.Hold(KeyCode.D);
        Input.Hold(KeyCode.LeftArrow);
        Engine.Frames(5);
        Assert.Equal(6.2f, Find("PlayerTwo").transform.position.x, 3);
        Assert.Equal(-7.4f, Find("PlayerOne").transform.position.x, 3);
    }

    [Fact]
    public void TenthPongHitShowsTheArrowAndABoundaryCostsAPoint()
    {
        Start(2);
        // One more hit raises stamina from 9 to 10, which shows the arrow and resets stamina to 0.
        ScoreTopPlayer.topPlayerStamina = 9;
        Engine.Frames(100);
        Assert.True(Find<SpriteRenderer>("TopArrow").enabled);
        Assert.Equal(0, ScoreTopPlayer.topPlayerStamina);
        PongBallMovement ball = Find<PongBallMovement>("Pong(Clone)");
        ScoreBottomPlayer.bottomPlayerStamina = 3;
        // Moving down near the bottom boundary, the ball costs the bottom player a point, from 0
        // to -1, clears that player's stamina and speeds the ball up beyond 5.
        Find("Pong(Clone)").transform.position = new Vector3(4, -4.4f, 0);
        Find<Rigidbody2D>("Pong(Clone)").velocity = new Vector2(0, -5);
        Engine.Frames(3);
        Assert.Equal(-1, ScoreBottomPlayer.bottomPlayerScore);
        Assert.Equal(0, ScoreBottomPlayer.bottomPlayerStamina);
        Assert.True(ball.speed > 5);
    }
}
