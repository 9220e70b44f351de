/*
 * Drives an alternate round: spawns a pong ball, runs a 30 second countdown shown on screen and
 * loads scene 5 when it ends, and moves the top paddle with A and D and the bottom paddle with the
 * arrow keys.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class MoveCharacter : MonoBehaviour
{
    public float moveSpeed = 5f;
    public GameObject topPlayer;
    public GameObject bottomPlayer;
    public GameObject pong;
    /// <summary>
    /// Seconds left; counted down only while timerIsRunning.
    /// </summary>
    float timeRemaining = 30;
    public bool timerIsRunning;
    public TextMeshProUGUI timeText;

    // Start is called before the first frame update
    void Start()
    {
        timerIsRunning = true;
        Instantiate(pong, new Vector3(-6.5f, -4, 0), Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
        if (timerIsRunning)
        {
            if (timeRemaining > 0)
            {
                timeRemaining -= Time.deltaTime;
                DisplayTime(timeRemaining);
            }
            else
            {
                // Clearing the flag stops the countdown so the scene load is requested once.
                Debug.Log("Time has run out!");
                timeRemaining = 0;
                timerIsRunning = false;
                SceneManager.LoadScene(5);
            }
        }

        // D is checked first, so holding both D and A moves right.
        if (Input.GetKey(KeyCode.D))
        {
            var position = topPlayer.transform.position;
            
            // A step is taken only if it keeps x between -7.44 and 6.24; one that would cross is
            // dropped whole, so the paddle can stop up to one step short of the limit.
            if (position.x + moveSpeed * Time.deltaTime < 6.24)
            {
                position.x += moveSpeed * Time.deltaTime;
            }
            
            topPlayer.transform.position = position;
        }
        else if (Input.GetKey(KeyCode.A))
        {
            var position = topPlayer.transform.position;

            if (position.x - moveSpeed * Time.deltaTime > -7.44)
            {
                position.x -= moveSpeed * Time.deltaTime;
            }

            topPlayer.transform.position = position;
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            var position = bottomPlayer.transform.position;

            if (position.x + moveSpeed * Time.deltaTime < 6.24)
            {
                position.x += moveSpeed * Time.deltaTime;
            }

            bottomPlayer.transform.position = position;
        }
        else if (Input.GetKey(KeyCode.LeftArrow))
        {
            var position = bottomPlayer.transform.position;

            if (position.x - moveSpeed * Time.deltaTime > -7.44)
            {
                position.x -= moveSpeed * Time.deltaTime;
            }

            bottomPlayer.transform.position = position;
        }
    }

    void DisplayTime(float timeToDisplay)
    {
        // Adding a second makes the display round up, e.g. 29.3 seconds left shows Time-00:30 and
        // the last fraction shows Time-00:01.
        timeToDisplay += 1;
        
        float minutes = Mathf.FloorToInt(timeToDisplay / 60);
        float seconds = Mathf.FloorToInt(timeToDisplay % 60);
        timeText.text = string.Format("Time-{0:00}:{1:00}", minutes, seconds);
    }
}
