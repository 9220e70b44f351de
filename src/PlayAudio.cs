using UnityEngine;

public class PlayAudio : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject audioObject;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void DropAudio()
    {
        // Spawns the audio object so the sound can outlive this one, for example after a scene
        // change.
        Instantiate(audioObject, transform.position, transform.rotation);
    }
}
