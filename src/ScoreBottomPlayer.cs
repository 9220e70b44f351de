/*
 * Keeps the bottom player's score and stamina as statics, adding a point and a stamina step for
 * each pong hit, showing both every frame and revealing the bottom arrow sprite when stamina fills
 * to 10.
 */
using UnityEngine;
using TMPro;
public class ScoreBottomPlayer : MonoBehaviour
{
    public static int bottomPlayerScore;
    public static int bottomPlayerStamina;
    public TextMeshProUGUI bScore;
    public TextMeshProUGUI bStamina;
    public GameObject bottomArrow;
    public AudioSource pongHitSound;
    // Start is called before the first frame update
    void Start()
    {
        bottomPlayerScore = 0;
        bottomPlayerStamina = 0;
    }

    // Update is called once per frame
    void Update()
    {
        bScore.text = "Score: " + bottomPlayerScore.ToString();
        bStamina.text = "Stamina: " + bottomPlayerStamina.ToString() + "/10";
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Pong"))
        {
            pongHitSound.Play();
            bottomPlayerScore += 1;
            bScore.text = "Score: " + bottomPlayerScore.ToString();
            // On the tenth hit the else branch writes 10/10, shows the arrow and resets stamina to
            // 0; Update then rewrites the text from the reset value.
            if ((bottomPlayerStamina + 1) < 10)
            {
                bottomPlayerStamina += 1;
                bStamina.text = "Stamina: " + bottomPlayerStamina.ToString() + "/10";
            }
            else
            {
                bottomPlayerStamina += 1;
                bStamina.text = "Stamina: " + bottomPlayerStamina.ToString() + "/10";
                bottomArrow.GetComponent<SpriteRenderer>().enabled = true;
                bottomPlayerStamina = 0;
            }
        }
    }
}
