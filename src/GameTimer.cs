using UnityEngine;
using UnityEngine.UI;

public class GameTimer : MonoBehaviour
{
    [Header("GAME TIMER")]
    public float timeLeft;
    public float countdownTimer;
    public bool gameOver;

    public bool p1Wins;
    public bool p2Wins;
    public bool tie;

    public Score p1Score;
    public Score p2Score;

    // Start is called before the first frame update
    void Start()
    {
        gameOver = false;
    }

    // Update is called once per frame
    void Update()
    {
        // timeLeft is rounded before this frame's subtraction, so it lags one frame behind; for
        // example, 12.6 displays as 13.
        timeLeft = Mathf.Round(countdownTimer);
        // Subtracts time every frame while it is not negative
        if (countdownTimer >= 0)
            countdownTimer -= Time.deltaTime;
        Debug.Log(timeLeft);
        if (countdownTimer <= 0) // Done with countdown
        {
            gameOver = true;
        }
        // Runs every frame after time runs out, because nothing here clears gameOver.
        if (gameOver == true)
        {
            p1Wins = p2Wins = tie = false;
            if (p1Score.points > p2Score.points)
            {
                p1Wins = true;
            }
            else if (p1Score.points < p2Score.points)
            {
                p2Wins = true;
            }
            else
            {
                tie = true;
            }
        }
    }
}
