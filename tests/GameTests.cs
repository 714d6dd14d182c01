/*
 * Drives the Main and Title scenes through Scenes.Play and checks positions, states, scores, timer
 * flags and texts after given frame counts. The constructor sends standard error to a StringWriter
 * and loads a fresh Main, and Engine.Load clears objects, coroutines, touches and any pending
 * scene, so each test starts from the same layout. Helpers look objects up by name on every call,
 * so they stay valid after a reload.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Plays the start's scenes through the stand-in's frame loop. The loaded scene and the input are
// static, so the tests stay in one class, which xunit runs one test after another.
public class GameTests
{
    StringWriter log = new StringWriter();

    public GameTests()
    {
        Console.SetError(log);
        Scenes.Register();
        Engine.Load("Main");
    }

    static GameTimer Timer => GameObject.Find("GameTimer").GetComponent<GameTimer>();
    static Transmission Person(int i) => GameObject.Find("Person" + i).GetComponent<Transmission>();
    static int Points(string player) => GameObject.Find(player).GetComponent<Score>().points;
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static float ToTarget(Transmission person) =>
        Vector3.Distance(person.transform.position, GameObject.Find("Target").transform.position);

    // Takes the player away, then puts it on the person: a new touch
    static void Touch(string player, int person)
    {
        // At (100, 100) the player is at least 1 unit from every body, so Step drops the touching
        // pair, and placing it on the person in the next frame sends OnCollisionEnter2D again.
        var body = GameObject.Find(player).transform;
        body.position = new Vector3(100, 100);
        Scenes.Play("1");
        body.position = Person(person).transform.position;
        Scenes.Play("1");
    }

    [Fact]
    public void SpaceOnTheTitleFadesOutAndLoadsMainAfterLoadTime()
    {
        Engine.Load("Title");
        // Space counts only in the first of the 45 frames; Main is expected within the next 10,
        // which brackets loadTime 1 at 0.02 s a frame, or 50 frames.
        Assert.Equal("Title", Scenes.Play("45 Space"));
        Assert.True(GameObject.Find("FadeScreen").GetComponent<Animator>().GetBool("readyToFadeOut"));
        Assert.StartsWith("Main", Scenes.Play("10"));
    }

    [Theory]
    [InlineData("Player1", "P1", -6)]
    [InlineData("Player2", "P2", 6)]
    public void EachPlayerMovesByItsOwnAxes(string player, string axes, float x)
    {
        // Axis names are the tag followed by Horizontal or Vertical, held for 10 frames.
        Scenes.Play($"10 {axes}Horizontal=1 {axes}Vertical=1");
        var position = GameObject.Find(player).transform.position;
        Assert.True(position.x > x && position.y > 0);
    }

    [Fact]
    public void WalkingIntoAPersonMakesAPuppyAndScores()
    {
        // Player1 starts 3 units left of Person0 and is pushed right for 50 frames, which is
        // expected to reach it.
        Scenes.Play("50 P1Horizontal=1");
        var person = Person(0);
        Assert.Equal(NPCState.Puppy, person.state);
        Assert.Equal(1, Points("Player1"));
        Assert.True(person.GetComponent<Animator>().GetBool("touchedByP1"));
        Assert.True(person.barkSound.isPlaying);
        Assert.NotEqual(new Color(1, 1, 1), person.GetComponentInChildren<SpriteRenderer>().color);
    }

    [Fact]
    public void OnlyAConversionScores()
    {
        Touch("Player1", 0);
        Touch("Player1", 0);
        Assert.Equal(1, Points("Player1"));

        Touch("Player2", 0);
        var person = Person(0);
        Assert.Equal(NPCState.Kitten, person.state);
        Assert.Equal(1, Points("Player2"));
        Assert.True(person.GetComponent<Animator>().GetBool("touchedByP2"));
        Assert.True(person.mewSound.isPlaying);

        // A body tagged P1 but holding no Score still converts Person1, yet Player1's points stay
        // at 1.
        new GameObject("NoScore") { tag = "P1" }.AddComponent<Rigidbody2D>();
        Touch("NoScore", 1);
        Assert.Equal(NPCState.Puppy, Person(1).state);
        Assert.Equal(1, Points("Player1"));
    }

    [Fact]
    public void APuppyFollowsANewPathTowardItsTarget()
    {
        Touch("Player1", 0);
        var ai = Person(0).GetComponent<PeopleAI>();
        var path = ai.path;
        float before = ToTarget(Person(0));
        Scenes.Play("100");
        Assert.NotSame(path, ai.path);
        // Person0 starts about 4.2 units from the target at (0, -3), and 100 frames are 2 seconds.
        Assert.True(ToTarget(Person(0)) < before - 1);
    }

    [Fact]
    public void AKittenMovesAwayFromTheTargetAndAnUntouchedPersonStays()
    {
        Touch("Player2", 2);
        float before = ToTarget(Person(2));
        var untouched = Person(1).transform.position;
        Scenes.Play("100");
        Assert.True(ToTarget(Person(2)) > before + 1);
        Assert.Equal(untouched, Person(1).transform.position);
    }

    [Fact]
    public void TheCountdownEndsWithTheWinnerByPoints()
    {
        Scenes.Play("50");
        // 50 frames of 0.02 s take one second off the 60.
        Assert.Equal(59, Timer.timeLeft);
        Touch("Player1", 0);
        // 3100 frames are 62 seconds, past the 60, with Player1 ahead 1 to 0.
        Scenes.Play("3100");
        Assert.Equal(0, Timer.timeLeft);
        Assert.True(Timer.gameOver && Timer.p1Wins && !Timer.p2Wins && !Timer.tie);
    }

    [Fact]
    public void MorePointsForPlayer2WinAndEqualPointsTie()
    {
        // Set before any Frame has run Start, with both scores at 0.
        Timer.countdownTimer = 0;
        Scenes.Play("1");
        Assert.True(Timer.tie && !Timer.p1Wins && !Timer.p2Wins);

        Engine.Load("Main");
        Touch("Player2", 0);
        Timer.countdownTimer = 0;
        Scenes.Play("1");
        Assert.True(Timer.p2Wins && !Timer.p1Wins && !Timer.tie);
    }

    [Fact]
    public void BothTimerTextsShowTimeLeftAndAMissingReferenceIsLogged()
    {
        Scenes.Play("50");
        Assert.Equal("59", Text("TimerB"));
        Assert.Equal("59", Text("TimerF"));
        // A second TimerUI with no fields set is expected to leave an error in the captured log.
        new GameObject("TimerUI").AddComponent<UpdateTimerUI>();
        Scenes.Play("1");
        Assert.Contains("is missing", log.ToString());
    }

    [Fact]
    public void BothScoreTextsOfEachPlayerShowItsPoints()
    {
        Touch("Player2", 0);
        Assert.Equal(new[] { "0", "0", "1", "1" }, new[] { "P1ScoreB", "P1ScoreF", "P2ScoreB", "P2ScoreF" }.Select(Text));
    }

    [Fact]
    public void EscapeRestartsTheTimerAndScores()
    {
        Touch("Player1", 0);
        Scenes.Play("100");
        Scenes.Play("2 Escape");
        Assert.Equal(60, Timer.timeLeft);
        Assert.Equal("0", Text("P1ScoreF"));
    }
}
