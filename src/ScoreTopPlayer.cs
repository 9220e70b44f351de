/*
 * Keeps the top player's score and stamina as statics that PongBallMovement also lowers, adds a
 * point and a stamina step per pong hit, and reveals the top arrow sprite when stamina fills to
 * 10.
 */
using UnityEngine;
using TMPro;
public class ScoreTopPlayer : MonoBehaviour
{
    public static int topPlayerScore;
    public static int topPlayerStamina;
    public TextMeshProUGUI tScore;
    public TextMeshProUGUI tStamina;
    public GameObject topArrow;
    public AudioSource pongHitSound;
    // Start is called before the first frame update
    void Start()
    {
        topPlayerScore = 0;
        topPlayerStamina = 0;
    }

    // Update is called once per frame
    void Update()
    {
        tScore.text = "Score: " + topPlayerScore.ToString();
        tStamina.text = "Stamina: " + topPlayerStamina.ToString() + "/10";
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Pong"))
        {
            pongHitSound.Play();
            topPlayerScore += 1;
            tScore.text = "Score: " + topPlayerScore.ToString();
            // For example at 9 the next hit shows 10/10, enables the arrow and resets stamina to
            // 0, which Update then displays.
            if ((topPlayerStamina + 1) < 10)
            {
                topPlayerStamina += 1;
                tStamina.text = "Stamina: " + topPlayerStamina.ToString() + "/10";
            }
            else
            {
                topPlayerStamina += 1;
                tStamina.text = "Stamina: " + topPlayerStamina.ToString() + "/10";
                topArrow.GetComponent<SpriteRenderer>().enabled = true;
                topPlayerStamina = 0;
            }
        }
    }
}
