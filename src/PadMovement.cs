/*
 * Moves a pad sideways from the PaddleUp or PaddleDown input axis, stops it at the screen edges,
 * and publishes its position to GameManager for the arrows to follow.
 */
using UnityEngine;

public class PadMovement : MonoBehaviour
{
    public int speed;
    public bool isUp;
    float width;
    // Start is called before the first frame update
    void Start()
    {
        width = transform.localScale.x;
    }

    // Update is called once per frame
    void Update()
    {

        float z = 0;
        if (isUp)
        {
            z = Input.GetAxis("PaddleUp") * Time.deltaTime * speed;
        }
        else
        {
            z = Input.GetAxis("PaddleDown") * Time.deltaTime * speed;
        }

        // Only outward movement is cancelled once the pad's edge, half its x scale from center,
        // passes the screen bound, so it can always move back in.
        if (transform.position.x < GameManager.bottomLeft.x + width / 2 && z < 0)
        {
            z = 0;
        }

        if (transform.position.x > GameManager.topRight.x - width / 2 && z > 0)
        {
            z = 0;
        }

        transform.Translate(z * Vector2.right);

        if (isUp)
        {
            GameManager.upPadPos = transform.position;
        }
        else
        {
            GameManager.downPadPos = transform.position;
        }
    }
}
