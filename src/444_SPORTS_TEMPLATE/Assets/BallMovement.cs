/*
 * Runs a 2D ball. A countdown with one step per second launches it to the right. Each paddle hit
 * raises its speed cap. On entering a trigger, it adds one to a score text chosen by which side of
 * x = 0 it is on, moves back to the origin and restarts the countdown. FixedUpdate clamps its
 * velocity to the current cap on every physics step.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class BallMovement : MonoBehaviour
{
    [SerializeField]
    private float initialSpeed = 20.0f;
    [SerializeField]
    private float maxSpeed = 30.0f;
    [SerializeField]
    private float speedIncrease = 0.25f;

    [SerializeField]
    private Text playerScore;
    [SerializeField]
    private Text AIScore;

    [Header("Countdown Settings")]
    [SerializeField] private AudioSource countdownBeep;
    [SerializeField] private AudioSource goSound;
    [SerializeField] private TMP_Text countdownText;

    private int hitCounter = 0;
    private Rigidbody2D rb;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        StartCoroutine(StartCountdown());
    }

    private void FixedUpdate()
    {
        // The cap grows with each hit, for example 20 + 0.25 × 4 = 21 after four hits.
        rb.velocity = Vector2.ClampMagnitude(rb.velocity, initialSpeed + (speedIncrease * hitCounter));
    }

    public void StartBall()
    {
        rb.velocity = Vector2.right * (initialSpeed + (speedIncrease * hitCounter));
    }

    public void ResetBall()
    {
        rb.velocity = Vector2.zero;
        transform.position = Vector2.zero;
        hitCounter = 0;
        StartCoroutine(StartCountdown());
    }

    private IEnumerator StartCountdown()
    {
        // Holds the ball still through the five one-second steps, so launch comes about five
        // seconds after the countdown starts.
        rb.velocity = Vector2.zero;

        string[] countdownSteps = { "4", "3", "2", "1", "GO!" };
        foreach (string step in countdownSteps)
        {
            countdownText.text = step;
            countdownText.gameObject.SetActive(true);

            if (step != "GO!")
                countdownBeep.Play();
            else
                goSound.Play();

            yield return new WaitForSeconds(1f);
        }

        countdownText.gameObject.SetActive(false);
        StartBall();
    }

    private void PlayerBounce(Transform paddle)
    {
        hitCounter++;

        Vector2 ballPos = transform.position;
        Vector2 paddlePos = paddle.position;

        // A ball on the right half is sent left, otherwise right, so it always heads back across
        // the middle.
        float xDirection = transform.position.x > 0.0f ? -1.0f : 1.0f;

        // The vertical part is the hit offset as a fraction of paddle height: a top-edge hit gives
        // about 0.5 and a centre hit gives 0.
        float yDirection = (ballPos.y - paddlePos.y) / paddle.GetComponent<Collider2D>().bounds.size.y;

        if (Mathf.Approximately(yDirection, 0.0f))
        {
            // A dead-centre hit still gets a small upward angle instead of a flat return.
            yDirection = 0.25f;
        }

        // The direction isn't normalized, so for nonzero yDirection the speed exceeds the cap
        // until the next FixedUpdate clamps it.
        rb.velocity = (new Vector2(xDirection, yDirection)) * (initialSpeed + (speedIncrease * hitCounter));
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only objects named exactly "Player" or "AI" count as paddles and raise hitCounter.
        if (collision.gameObject.name == "Player" || collision.gameObject.name == "AI")
        {
            PlayerBounce(collision.transform);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Reaching x > 0 scores for the player and x < 0 for the AI, and at exactly 0 nothing
        // happens. int.Parse needs the score texts to hold integers.
        if (transform.position.x > 0.0f)
        {
            ResetBall();
            playerScore.text = (int.Parse(playerScore.text) + 1).ToString();
        }
        else if (transform.position.x < 0.0f)
        {
            ResetBall();
            AIScore.text = (int.Parse(AIScore.text) + 1).ToString();
        }
    }
}
