/*
 * Physics-driven ball for the alternate round: it starts diagonally, gets its velocity reset on
 * paddle hits, and on the top and bottom boundaries takes a point and all stamina from the
 * matching player.
 */
using UnityEngine;

public class PongBallMovement : MonoBehaviour
{
    public float speed;
    public Rigidbody2D rb;
    Vector2 direction;
    // Start is called before the first frame update
    void Start()
    {
        rb.velocity = Vector2.one * speed;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Ball offset from the paddle center as a fraction of paddle width, e.g. 0.5 right on a
    /// width-2 paddle gives 0.25.
    /// </summary>
    float hitFactor(Vector2 ballPos, Vector2 paddlePos, float paddleWidth)
    {
        return (ballPos.x - paddlePos.x) / paddleWidth;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Paddle"))
        {
            if (collision.gameObject.name == "PlayerOne")
            {
                Vector2 dir = new Vector2(hitFactor(transform.position,
                collision.transform.position, collision.collider.bounds.size.x), 1).normalized;
                // The offset and a fixed 1 form a unit direction, e.g. (0.25, 1) becomes about
                // (0.24, 0.97), so PlayerOne always sends the ball upward at speed.
                rb.velocity = speed * dir;
            }
            else if (collision.gameObject.name == "PlayerTwo")
            {
                Vector2 dir = new Vector2(hitFactor(transform.position,
                collision.transform.position, collision.collider.bounds.size.x), -1).normalized;
                rb.velocity = speed * dir;
            }
        }
        else if (collision.gameObject.CompareTag("TB"))
        {
            // The raised speed only takes effect at the next paddle hit, since velocity is set
            // from speed only in Start and the paddle branches.
            speed += Random.Range(0.05f, 0.15f);
            direction.y = -direction.y;
            if (collision.gameObject.name == "TopBoundary")
            {
                Debug.Log("Hit Top Wall!");
                ScoreTopPlayer.topPlayerScore--;
                ScoreTopPlayer.topPlayerStamina = 0;
            }
            else if (collision.gameObject.name == "BottomBoundary")
            {
                Debug.Log("Hit Bottom Wall!");
                ScoreBottomPlayer.bottomPlayerScore--;
                ScoreBottomPlayer.bottomPlayerStamina = 0;
            }
        }
        else if (collision.gameObject.CompareTag("LR"))
        {
            speed += Random.Range(0.05f, 0.15f);
            direction.x = -direction.x;
        }
    }
}
