using UnityEngine;

public class Score : MonoBehaviour
{
    // Points of the player this is placed on; Transmission adds one for each conversion
    public int points;
}
