/*
 * Scales a bar's x to current over maximum for one pad's health or stamina, chosen by isUp and
 * isHealth, e.g. 35 of 50 gives 0.7.
 */
using UnityEngine;
using TMPro;

public class GameUI : MonoBehaviour
{
    public bool isHealth;
    public bool isUp;
    float max;
    float cur;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {   
        if (isUp)
        {
            if(isHealth)
            {
                max = GameManager.scoreMax;
                cur = GameManager.upPadScore;
            }else
            {
                max = GameManager.powerMax;
                cur = GameManager.upPadPower;
            }
        }else
        {
            if (isHealth)
            {
                max = GameManager.scoreMax;
                cur = GameManager.downPadScore;
            }
            else
            {
                max = GameManager.powerMax;
                cur = GameManager.downPadPower;
            }
        }
        // Ratios outside 0 to 1 keep the last scale; while max is still 0 the ratio is NaN or
        // infinite and also skips.
        if (cur/max >= 0 && cur/max <= 1)
        {
            transform.localScale = new Vector3((cur / max), 1, 1);
        }
        
    }
}
