/*
 * Builds a ball, two paddles and two goals on the stub engine, then steps it for 30 simulated
 * seconds, printing the countdown and score each time they change. Load must come first, because
 * Run reads the static fields it fills.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

Game.Load();
Game.Run(30);

public static class Game
{
    public static GameObject ball, player, ai;
    public static Text playerScore, aiScore;
    public static TMP_Text countdown;
    static string shown;

    public static void Load()
    {
        Engine.Clear();
        countdown = new GameObject("Countdown").AddComponent<TMP_Text>();
        ball = Make("Ball", 0, 0.5f);
        playerScore = ball.AddComponent<Text>(("text", "0"));
        aiScore = ball.AddComponent<Text>(("text", "0"));
        // These names must match BallMovement's fields, since AddComponent looks each one up by
        // reflection.
        ball.AddComponent<BallMovement>(("playerScore", playerScore), ("AIScore", aiScore), ("countdownText", countdown), ("countdownBeep", ball.AddComponent<AudioSource>()), ("goSound", ball.AddComponent<AudioSource>()));
        player = Make("Player", -8, 2);
        player.AddComponent<PlayerMovement>(("movementSpeed", 8f));
        ai = Make("AI", 8, 2);
        ai.AddComponent<PlayerMovement>(("movementSpeed", 8f), ("isAI", true), ("ball", ball));
        Make("Goal", -10, 100, true);
        Make("Goal", 10, 100, true);
    }

    static GameObject Make(string name, float x, float height, bool isTrigger = false)
    {
        var made = new GameObject(name);
        made.transform.position = new(x, 0);
        // Every collider is 0.5 wide, and the height gives 0.5 for the ball, 2 for the paddles and
        // 100 for the goals.
        made.AddComponent<Collider2D>(("bounds", new Bounds(new(0.5f, height))), ("isTrigger", isTrigger));
        made.AddComponent<Rigidbody2D>();
        return made;
    }

    public static void Run(float seconds)
    {
        // At 0.02 per Step, Run(30) takes about 1500 steps, and float sums may add one more.
        for (float end = Engine.time + seconds; Engine.time < end;)
        {
            Engine.Step();
            string now = $"{countdown.text} shown: {countdown.gameObject.activeSelf}, score {playerScore.text}-{aiScore.text}";
            // shown persists across Run calls, so a later Run prints only what changed since the
            // last one.
            if (now != shown)
                Console.WriteLine($"{Engine.time:0.00}s: {shown = now}");
        }
    }
}
