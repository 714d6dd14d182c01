using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    // Rigidbody to be placed on a player // keyboard axis talks to the player
    public Rigidbody2D rb;
    public float xSpeed = 5f;
    public float ySpeed = 5f;

    private Vector2 p1MovementVector;

    // Update is called once per frame
    void Update()
    {
        // Input is sampled every rendered frame; FixedUpdate turns the latest sample into force.
        p1MovementVector = new Vector2(Input.GetAxisRaw("P1Horizontal"), Input.GetAxisRaw("P1Vertical"));

    }
    // Physics stablizes movement
    private void FixedUpdate()
    {
        Vector2 force = new Vector2(p1MovementVector.x * xSpeed, p1MovementVector.y * ySpeed);
        // Force is added every physics step, so velocity keeps growing while a key is held.
        // Diagonals are not normalised.
        rb.AddForce(force);
    }
}
