/*
 * Aiming arrow for the bottom pad: it follows the pad's x, stays hidden until downPadPower reaches
 * powerMax, then sweeps and fires a bullet on Right Shift or once powerTime seconds pass, hiding
 * again after the shot.
 */
using UnityEngine;

public class BottomArrow : MonoBehaviour
{
    int toggle;
    public int speed;
    public static float time_remaining;
    public AudioSource launchSound;
    public bool visible;
    public GameObject bullet;
    // Start is called before the first frame update
    void Start()
    {
        Hide();
    }

    // Update is called once per frame
    void Update()
    {
        // Translating by the x gap to GameManager.downPadPos in world space snaps the arrow onto
        // the pad each frame while keeping its own y.
        Vector2 sidemove = (GameManager.downPadPos.x - transform.position.x) * Vector2.right;
        transform.Translate(sidemove, Space.World);

        CheckPower();

        if (visible)
        {
            Render();
            time_remaining -= Time.deltaTime;
        }
        
    }

    void Render()
    {
        var z = Time.deltaTime * speed * toggle;
        transform.Rotate(new Vector3(0, 0, z), Space.Self);
        // Swings the arrow between 0 and 180 degrees, which is the upward half.
        if ((transform.rotation.eulerAngles.z >= 180) && (transform.rotation.eulerAngles.z <= 270))
        {
            toggle = -1;
        }
        else if ((transform.rotation.eulerAngles.z <= 360) && (transform.rotation.eulerAngles.z >= 270))
        {
            toggle = 1;
        }
        if (Input.GetKeyDown(KeyCode.RightShift) || (time_remaining <= 0))
        {
            Shoot();
            Hide();
        }
    }

    void CheckPower()
    {
        // With GameManager's values this fires after 5 pad hits; resetting power to 0 arms the
        // arrow once per fill.
        if(GameManager.downPadPower >= GameManager.powerMax)
        {
            GameManager.downPadPower = 0;
            visible = true;
            toggle = 1;
            GetComponent<Renderer>().enabled = true;
            // Needs at least two renderers among the arrow and its children; the one at index 1 is
            // shown and hidden together with the arrow.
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

    void Shoot()
    {
        Instantiate(bullet, transform.position, transform.rotation);
        launchSound.Play();
    }
}
