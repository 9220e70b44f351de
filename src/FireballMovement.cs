/*
 * Projectile fired by the arrows: it moves along its own right axis and, on touching any trigger,
 * changes scores if that was a pad and then destroys itself.
 */
using UnityEngine;

public class FireballMovement : MonoBehaviour
{
    public float speed = 10f;
    public Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
        rb.velocity = transform.right * speed;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name == "UpPad")
        {
            // With scoreInc of -5, hitting UpPad takes 10 from upPadScore and adds 5 to
            // downPadScore; DownPad is the mirror case.
            GameManager.upPadScore += (2 * GameManager.scoreInc);
            GameManager.downPadScore -= GameManager.scoreInc;
        }else if(collision.name == "DownPad")
        {
            GameManager.downPadScore += (2 * GameManager.scoreInc);
            GameManager.upPadScore -= GameManager.scoreInc;
        }
        if (collision.name == "FireBall(Clone)")
        {
            Destroy(collision.gameObject);
        }
        Destroy(gameObject);
    }
}
