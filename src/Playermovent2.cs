using UnityEngine;

public class Playermovent2 : MonoBehaviour
{
    // Rigidbody to be placed on a player // keyboard axis talks to the player
    public Rigidbody2D rb2;
    public float xSpeed = 5f;
    public float ySpeed = 5f;

    private Vector2 p2MovementVector;

    // Update is called once per frame
    void Update()
    {
        // Input is sampled every rendered frame; FixedUpdate turns the latest sample into force.
        p2MovementVector = new Vector2(Input.GetAxisRaw("P2Horizontal"), Input.GetAxisRaw("P2Vertical"));

    }
    // Physics stablizes movement
    private void FixedUpdate()
    {
        Vector2 force = new Vector2(p2MovementVector.x * xSpeed, p2MovementVector.y * ySpeed);
        // Force is added every physics step, so velocity keeps growing while a key is held.
        // Diagonals are not normalised.
        rb2.AddForce(force);
    }
}
