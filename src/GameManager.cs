/*
 * Holds the match state in static fields shared with the ball, pads, arrows and bars, sets it up
 * in Start, and each frame checks for the end of the match, refreshes the health, stamina and
 * clock texts, and counts the timer down.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static Vector2 bottomLeft;
    public static Vector2 topRight;
    public static Vector2 upPadPos;
    public static Vector2 downPadPos;
    public static int scoreInc;
    public static int powerInc;
    public static int powerMax;
    public static int scoreMax;
    public static int powerTime;
    public static int upPadScore;
    public static int upPadPower;
    public static int downPadScore;
    public static int downPadPower;
    public static int whoWin;
    public float time;
    public TextMeshProUGUI bHealth;
    public TextMeshProUGUI bStamina;
    public TextMeshProUGUI tHealth;
    public TextMeshProUGUI tStamina;
    public TextMeshProUGUI ms;
    // Start is called before the first frame update
    void Start()
    {
        whoWin = 0;
        bottomLeft = Camera.main.ScreenToWorldPoint(new Vector2(0, 0));
        topRight = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
        // Scores act as health counting down from scoreMax: a negative scoreInc makes each +=
        // scoreInc a loss, so 10 status hits empty a side.
        scoreInc = -5;
        powerInc = 1;
        powerMax = 5;
        scoreMax = 50;
        powerTime = 5;
        upPadScore = scoreMax;
        upPadPower = 0;
        downPadScore = scoreMax;
        downPadPower = 0;
        // time is entered in minutes and kept in seconds, e.g. 2 becomes 120.
        time *= 60;
    }

    // Update is called once per frame
    void Update()
    {
        if(time <= 0 || downPadScore <= 0 || upPadScore <= 0)
        {
            // whoWin becomes 1 when downPadScore is lower, -1 when upPadScore is lower, and stays
            // 0 on a tie.
            if(downPadScore < upPadScore)
            {
                whoWin = 1;
            }else if(upPadScore < downPadScore)
            {
                whoWin = -1;
            }
            SceneManager.LoadScene(5);
        }
        bHealth.text = downPadScore.ToString();
        bStamina.text = "Stamina: " + downPadPower.ToString() + "/" + powerMax.ToString();
        tHealth.text = upPadScore.ToString();
        tStamina.text = "Stamina: " + upPadPower.ToString() + "/" + powerMax.ToString();
        time -= Time.deltaTime;
        // For example 125.7 seconds truncates to 125 and shows as 2:05.
        int minutes = ((int)time)/60;
        int seconds = ((int)time)%60;
        ms.text = " " + minutes.ToString() + ":" + seconds.ToString("00") + " ";
    }
}
