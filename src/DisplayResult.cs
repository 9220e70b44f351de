using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DisplayResult : MonoBehaviour
{
    public TextMeshProUGUI resultText;
    public GameObject backButton;

    // Start is called before the first frame update
    void Start()
    {
        // whoWin is 1 or -1 after a decided match, and 0 means a draw.
        if(GameManager.whoWin == 1)
        {
            resultText.text = "Player One Has Won!";
        }else if(GameManager.whoWin == -1)
        {
            resultText.text = "Player Two Has Won!";
        }else
        {
            resultText.text = "It's a Draw! You Both Are Pathetic!";
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ChangeScene()
    {
        SceneManager.LoadScene(0);
    }
}
