using UnityEngine;

public class DestroySound : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Removes the object after 3 seconds, which leaves time for its sound.
        Destroy(gameObject, 3);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
