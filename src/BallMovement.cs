/*
 * Moves the ball by hand each frame along direction times speed, reflecting it at the screen
 * bounds GameManager stores and reacting to trigger contacts: pad hits raise the pad power
 * counters the arrows watch, status-zone hits lower pad scores, and touching fireballs are
 * destroyed.
 */
using UnityEngine;

public class BallMovement : MonoBehaviour
{
    public int speed;
    public Vector2 direction;
    public AudioSource pongHitSound;
    public AudioSource panHitSound;
    private float radius;

    void Start()
    {
        radius = transform.localScale.x / 2;
    }

    void Update()
    {
        // Bounces off the screen edges that GameManager computes in world units; y is flipped
        // after crossing, and only while the ball still heads outward, so it comes back in.
        if (transform.position.y > GameManager.topRight.y && direction.y > 0)
        {
            direction.y = -direction.y;
        }
        if (transform.position.y < GameManager.bottomLeft.y && direction.y < 0)
        {
            direction.y = -direction.y;
        }

        // direction is not kept at unit length: after a pad hit its x is the offset from the pad
        // center, so off-center returns travel faster.
        Vector2 v = direction * speed * Time.deltaTime;
        transform.Translate(v);

        if (((transform.position.x < GameManager.bottomLeft.x && direction.x < 0) || (transform.position.x > GameManager.topRight.x && direction.x > 0)))
        {
            direction.x = -direction.x;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Wall")
        {

        }else if (collision.tag == "Status")
        {
            // With GameManager's scoreInc of -5, each status hit takes 5 from that side's score,
            // and the y flip sends the ball back into play.
            panHitSound.Play();
            direction.y = -direction.y;
            if (collision.name == "UpStatus")
            {
                GameManager.upPadScore += GameManager.scoreInc;
            }
            if (collision.name == "DownStatus")
            {
                GameManager.downPadScore += GameManager.scoreInc;
            }
            return;
        }else if(collision.tag == "Player")
        {
            pongHitSound.Play();
            // The ball is only returned while it heads toward that pad, so one contact cannot flip
            // it twice; a ball 0.4 right of the pad center leaves with x = 0.4, and the pad gains
            // powerInc.
            if (collision.name == "UpPad" && direction.y > 0)
            {
                direction.y = -direction.y;
                direction.x = Vector2.right.normalized.x * (transform.position.x - collision.transform.position.x);
                GameManager.upPadPower += GameManager.powerInc;
            }
            if (collision.name == "DownPad" && direction.y < 0)
            {
                direction.y = -direction.y;
                direction.x = Vector2.right.normalized.x * (transform.position.x - collision.transform.position.x);
                GameManager.downPadPower += GameManager.powerInc;
            }
        }else if(collision.name == "FireBall(Clone)")
        {
            Destroy(collision.gameObject);
        }
    }
}
