using UnityEngine;

public class Transmission : MonoBehaviour
{
    // Person when touched by one player fills the allotted space
    public NPCState state;

    private GameTimer gameTimer;

    // By default, false.
    public bool touchedByP1;
    public bool touchedByP2;

    public AudioSource nuuSound;
    public AudioSource barkSound;
    public AudioSource mewSound;

    // Start is called before the first frame update
    void Start()
    {
        state = NPCState.Person;
        // Requires a scene object named "GameTimer" carrying a GameTimer component, otherwise
        // Start throws.
        gameTimer = GameObject.Find("GameTimer").GetComponent<GameTimer>();
    }

    // Player collided with this person
    private void OnCollisionEnter2D(Collision2D coll)
    {
        // A player scores only by converting a person or the other player's animal; touching your
        // own animal again scores nothing.
        if (coll.gameObject.tag == "P1" && state != NPCState.Puppy)
        {
            state = NPCState.Puppy;
            // The two flags are kept mutually exclusive; PeopleAI reads them to choose push
            // direction.
            touchedByP1 = true;
            touchedByP2 = false;

            // This should increment the score for player 1
            Score p1 = coll.gameObject.GetComponent<Score>();
            // Score lives on the player object. Without it, the person still converts but no point
            // is given.
            if(p1 != null)
                p1.points = p1.points + 1;
            GetComponent<Animator>().SetBool("touchedByP1", true);
            GetComponent<Animator>().SetBool("touchedByP2", false);

            // Each conversion picks a fresh random tint.
            GetComponentInChildren<SpriteRenderer>().color = Random.ColorHSV();

            barkSound.Play();
        }

        else if(coll.gameObject.tag == "P2" && state != NPCState.Kitten)
        {
            // State, flags and animator are set together so PeopleAI and the animation agree on
            // the owner.
            state = NPCState.Kitten;
            touchedByP2 = true;
            touchedByP1 = false;


            // This should increment the score for player 2
            Score p2 = coll.gameObject.GetComponent<Score>();
            if (p2 != null)
                p2.points = p2.points + 1;
            GetComponent<Animator>().SetBool("touchedByP1", false);
            GetComponent<Animator>().SetBool("touchedByP2", true);

            GetComponentInChildren<SpriteRenderer>().color = Random.ColorHSV();

            mewSound.Play();
        }


    }
}
