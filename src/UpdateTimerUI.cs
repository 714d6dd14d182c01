/*
 * Shows the game timer's remaining time in two Text fields each frame; Start only logs an error
 * when a reference is unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateTimerUI : MonoBehaviour
{
    public Text gameTimerTextB;
    public Text gameTimerTextF;
    public GameTimer gameTimer;

    // Start is called before the first frame update
    void Start()
    {
        if (this.gameTimer == null)
            Debug.LogError(this.gameObject + " is missing " + this.gameObject.GetComponent<GameTimer>());
        if (this.gameTimerTextB == null || this.gameTimerTextF == null)
            Debug.LogError(this.gameObject + " is missing " + this.gameObject.GetComponent<Text>());
    }

    // Update is called once per frame
    void Update()
    {
        // timeLeft is already rounded by the timer, so this shows whole seconds.
        string toBeSet = gameTimer.timeLeft.ToString();
        this.gameTimerTextF.text = toBeSet;
        this.gameTimerTextB.text = toBeSet;
    }
}
