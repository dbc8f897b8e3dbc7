/*
 * Counts down the dodge phase. While the battle is in its run phase and the enemy is shown, the
 * timer loses real time each frame. At zero it resets to five seconds and switches the battle to
 * the fight phase. StartCountdown resets the count and StopCountdown pauses it.
 */
using TMPro;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    float maxTime = 5f;
    [SerializeField] private TMP_Text TimeText;
    [SerializeField] BattlerManager battlerManager;
    float time;
    bool counting;
    void Start()
    {
        battlerManager = FindObjectOfType<BattlerManager>();
        time = maxTime;
        TimeText.text = time.ToString();
        counting = true;
    }

    // Update is called once per frame
    void Update()
    {

        // Time runs down only in the run phase, and the reset at zero happens as that phase ends,
        // so each dodge phase starts from a full five seconds.
        if (counting == true && battlerManager.isRunOpen && battlerManager.isEnemyShow)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                time = maxTime;
                battlerManager.SwitchOpenObcets2();
            }
            // Shown rounded, so 4.6 reads as 5 and the label shows 0 only in the last half second.
            TimeText.text = Mathf.Round(time).ToString();
        }

    }

    public void StartCountdown()
    {
        time = maxTime;
        TimeText.text = time.ToString();
        counting = true;
        print("start count down");
    }

    public void StopCountdown()
    {
        counting = false;
        print("stop count down");
    }
}
