/*
 * Moves a paddle vertically. Each frame, Update takes a direction from the raw vertical input
 * axis, or, for an AI paddle, from the ball's height relative to it. FixedUpdate turns that
 * direction into velocity scaled by movementSpeed.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField]
    private float movementSpeed;
    [SerializeField]
    private bool isAI;
    [SerializeField]
    private GameObject ball;
    [SerializeField]
    private float smoothTime = 0.1f;

    private Rigidbody2D rb;
    private Vector2 playerMove;
    private float smoothVelocity;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        if (isAI)
        {
            AIControl();
        }
        else
        {
            PlayerControl();
        }
    }
    private void PlayerControl()
    {
        playerMove = new Vector2(0f, Input.GetAxisRaw("Vertical"));
    }
    private void AIControl()
    {
        float distanceY = ball.transform.position.y - transform.position.y;

        // Within 0.2 units of the ball's height the AI paddle stops.
        if (Mathf.Abs(distanceY) > 0.2f)
        {
            float direction = Mathf.Sign(distanceY);
            // Eases toward a full-speed ±1 over about smoothTime seconds. smoothVelocity carries
            // the damping state between frames.
            float smoothY = Mathf.SmoothDamp(playerMove.y, direction, ref smoothVelocity, smoothTime);
            playerMove = new Vector2(0, smoothY);
        }
        else
        {
            playerMove = Vector2.zero;
        }
    }

    private void FixedUpdate()
    {
        rb.velocity = playerMove * movementSpeed;
    }
}
