// The start: it does the host's part. It builds the Title and Main scenes in code, as their scene files
// would hold them, plays each typed line (see the README) and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Registers the Title and Main builders, loads Title and prints its screen, then turns each line
// from standard input into held axes, pressed keys and a frame count before printing the screen
// again. Register must run before any Engine.Load, because Load calls the builder stored under the
// scene name. The builders only wire objects together; all behaviour runs later inside
// Engine.Frame, which Play calls.
Scenes.Register();
Engine.Load("Title");
Console.WriteLine(Scenes.Screen());
string line;
while ((line = Console.ReadLine()) != null)
    Console.WriteLine(Scenes.Play(line));

public static class Scenes
{
    public static void Register()
    {
        Engine.scenes["Title"] = BuildTitle;
        Engine.scenes["Main"] = BuildMain;
    }

    public static string Play(string line)
    {
        // A line without a number runs one frame; "10 P1Horizontal=1 Space" holds the axis for ten
        // frames, but Space counts only in the first, since Frame clears keysDown after each
        // frame.
        int frames = 1;
        // Axes last only for the line that sets them; a line naming no axis leaves every axis at
        // 0.
        Input.axes.Clear();
        foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            var axis = word.Split('=');
            // A word with exactly one '=' names an axis; any other word is a frame count if it
            // parses as an integer, and otherwise must be a KeyCode name, or Enum.Parse throws.
            if (axis.Length == 2)
                Input.axes[axis[0]] = float.Parse(axis[1]);
            else if (int.TryParse(word, out int n))
                frames = n;
            else
                Input.keysDown.Add(Enum.Parse<KeyCode>(word));
        }
        for (int i = 0; i < frames; i++)
            Engine.Frame();
        return Screen();
    }

    public static string Screen()
    {
        if (Engine.scene != "Main")
            return Engine.scene;
        var timer = GameObject.Find("GameTimer").GetComponent<GameTimer>();
        var screen = $"Main  timer {Text("TimerF")}  P1 {Text("P1ScoreF")}  P2 {Text("P2ScoreF")}";
        // People are listed in the order their objects were created, each with its state and its
        // position to one decimal.
        foreach (var person in Engine.objects.Select(o => o.GetComponent<Transmission>()).Where(t => t != null))
            screen += $"\n  {person.gameObject.name} {person.state} at ({person.transform.position.x:0.0}, {person.transform.position.y:0.0})";
        // p1Wins is checked first, and a finished game with neither flag set prints tie.
        if (timer.gameOver)
            screen += timer.p1Wins ? "\n  p1Wins" : timer.p2Wins ? "\n  p2Wins" : "\n  tie";
        return screen;
    }

    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    static T Add<T>(string name, float x = 0, float y = 0) where T : Component
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y);
        return gameObject.AddComponent<T>();
    }

    static void BuildTitle()
    {
        var transition = Add<TransitionToMain>("Transition");
        transition.fadeScreenAnim = Add<Animator>("FadeScreen");
        transition.loadTime = 1;
    }

    // Players at (-6, 0) and (6, 0), people at (-3, 0), (0, 3) and (3, 0), their target at (0, -3)
    static void BuildMain()
    {
        var timer = Add<GameTimer>("GameTimer");
        timer.countdownTimer = 60;
        var p1 = Add<Rigidbody2D>("Player1", -6);
        p1.gameObject.tag = "P1";
        p1.gameObject.AddComponent<PlayerMovement>().rb = p1;
        timer.p1Score = p1.gameObject.AddComponent<Score>();
        var p2 = Add<Rigidbody2D>("Player2", 6);
        p2.gameObject.tag = "P2";
        p2.gameObject.AddComponent<Playermovent2>().rb2 = p2;
        timer.p2Score = p2.gameObject.AddComponent<Score>();

        var target = new GameObject("Target").transform;
        target.position = new Vector3(0, -3);
        for (int i = 0; i < 3; i++)
        {
            // x is 3 * i - 3 and only the middle person is raised, so i = 0, 1, 2 give (-3, 0),
            // (0, 3) and (3, 0).
            var person = Add<PeopleAI>("Person" + i, 3 * i - 3, i == 1 ? 3 : 0);
            person.target = target;
            var transmission = person.gameObject.AddComponent<Transmission>();
            transmission.nuuSound = person.gameObject.AddComponent<AudioSource>();
            transmission.barkSound = person.gameObject.AddComponent<AudioSource>();
            transmission.mewSound = person.gameObject.AddComponent<AudioSource>();
            person.gameObject.AddComponent<Animator>();
            // The sprite sits on its own object, made a child of the person, so
            // GetComponentInChildren on the person finds it.
            Add<SpriteRenderer>("Sprite" + i).transform.parent = person.transform;
        }

        var timerUI = Add<UpdateTimerUI>("TimerUI");
        timerUI.gameTimer = timer;
        timerUI.gameTimerTextB = Add<Text>("TimerB");
        timerUI.gameTimerTextF = Add<Text>("TimerF");
        var scoreUI = Add<UpdatePlayerScoreUI>("ScoreUI");
        scoreUI.p1Score = timer.p1Score;
        scoreUI.p2Score = timer.p2Score;
        scoreUI.p1ScoreB = Add<Text>("P1ScoreB");
        scoreUI.p1ScoreF = Add<Text>("P1ScoreF");
        scoreUI.p2ScoreB = Add<Text>("P2ScoreB");
        scoreUI.p2ScoreF = Add<Text>("P2ScoreF");
        Add<Reset>("Reset");
    }
}
