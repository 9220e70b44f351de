/*
 * Aiming arrow for the top pad: it follows the top pad's x, appears once upPadPower reaches
 * powerMax, sweeps while visible and fires a bullet on Left Shift or when powerTime seconds pass,
 * then hides again.
 */
using UnityEngine;

public class TopArrow : MonoBehaviour
{
    int toggle;
    public int speed;
    public static float time_remaining;
    public bool visible;
    public AudioSource launchSound;
    public GameObject bullet;
    
    // Start is called before the first frame update
    void Start()
    {
        Hide();
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 sidemove = (GameManager.upPadPos.x - transform.position.x) * Vector2.right;
        transform.Translate(sidemove, Space.World);

        CheckPower();

        if (visible)
        {
            Render();
            // time_remaining is static, so every TopArrow shares one countdown; it drops only
            // while visible.
            time_remaining -= Time.deltaTime;
        }
    }

    void CheckPower()
    {
        if (GameManager.upPadPower >= GameManager.powerMax)
        {
            GameManager.upPadPower = 0;
            visible = true;
            // Starting at -1 turns the sweep toward lower angles, the reverse of the bottom
            // arrow's start.
            toggle = -1;
            GetComponent<Renderer>().enabled = true;
            GetComponentsInChildren<Renderer>()[1].enabled = true;
            time_remaining = GameManager.powerTime;
        }
    }

    void Hide()
    {
        visible = false;
        toggle = 0;
        GetComponent<Renderer>().enabled = false;
        GetComponentsInChildren<Renderer>()[1].enabled = false;
        time_remaining = 0;
    }

    void Render ()
    {
        var z = Time.deltaTime * speed * toggle;
        transform.Rotate(new Vector3(0, 0, z), Space.Self);
        // Swings between 180 and 360 degrees, which is the downward half.
        if((transform.rotation.eulerAngles.z < 180) && (transform.rotation.eulerAngles.z >= 90)) 
        {
            toggle = 1;
        }else if((transform.rotation.eulerAngles.z >= 0) && (transform.rotation.eulerAngles.z <= 90)) 
        {
            toggle = -1;
        }
        if (Input.GetKeyDown(KeyCode.LeftShift) || (time_remaining <= 0))
        {
            Shoot();
            Hide();
        }
    }

    void Shoot()
    {
        // The bullet takes the arrow's rotation, and FireballMovement sends it along its right
        // axis, so it leaves where the arrow points.
        Instantiate(bullet, transform.position, transform.rotation);
        launchSound.Play();
    }
}
