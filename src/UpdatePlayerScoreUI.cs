/*
 * Copies both players' points into their two Text fields each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdatePlayerScoreUI : MonoBehaviour
{
    public Text p1ScoreB;
    public Text p1ScoreF;
    public Text p2ScoreB;
    public Text p2ScoreF;

    public Score p1Score;
    public Score p2Score;

    // Update is called once per frame
    void Update()
    {
        // One string is shared by both fields so they always match.
        string toBeSet = p1Score.points.ToString();
        p1ScoreB.text = toBeSet;
        p1ScoreF.text = toBeSet;

        toBeSet = p2Score.points.ToString();
        p2ScoreB.text = toBeSet;
        p2ScoreF.text = toBeSet;
    }
}
