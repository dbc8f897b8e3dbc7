/*
 * Switches the battle between a run phase and a fight phase using the shared flags isRunOpen and
 * isEnemyShow. The run phase shows the run canvas and object, and the fight phase shows the fight
 * canvas and object instead. UIManager's countdown calls SwitchOpenObcets2 to enter the fight phase, and
 * Enemy calls SwitchOpenObcets after each hit to return to running. Bullet, Damager and UIManager
 * read both flags on every frame or spawn tick. CloseAllObcejects ends the battle by clearing
 * isEnemyShow, after which both switch methods do nothing.
 */
using UnityEngine;

public class BattlerManager : MonoBehaviour
{
    Enemy enemy;
    Damager damager;
    UIManager uIManager;
    [SerializeField] private GameObject fightCanvas;
    [SerializeField] private GameObject fightObje;
    [SerializeField] private GameObject runCanvas;
    [SerializeField] private GameObject runObje;

    /// <summary>
    /// True during the dodge phase. Bullet spawns and UIManager counts down only while it is true,
    /// and Damager's marker swings only while it is false.
    /// </summary>
    public bool isRunOpen;
    /// <summary>
    /// Only CloseAllObcejects clears this. Once it is false, the switch methods, the countdown and
    /// the swinging marker all stop.
    /// </summary>
    public bool isEnemyShow;
    private GameObject player;
    public GameObject dialogMenu;
    Dialog dialog;

    private void Start()
    {
        dialogMenu.SetActive(false);
        dialog = FindObjectOfType<Dialog>();
        player = FindObjectOfType<PlayerMovment>().gameObject;
        uIManager = FindObjectOfType<UIManager>();
        damager = FindObjectOfType<Damager>();
        enemy = FindObjectOfType<Enemy>();
        // The battle always opens in the run phase with the dialog menu hidden.
        isRunOpen = true;
        isEnemyShow = true;
        runCanvas.SetActive(isRunOpen);
        runObje.SetActive(isRunOpen);
    }

    public void SwitchOpenObcets()
    {
        if (isEnemyShow)
        {
            Debug.Log("switc1");
            isRunOpen = true;
            runCanvas.SetActive(isRunOpen);
            runObje.SetActive(isRunOpen);
            // The fight canvas and object always take the opposite state of the run ones, so one
            // phase is visible at a time.
            fightCanvas.SetActive(!isRunOpen);
            fightObje.SetActive(!isRunOpen);
        }
    }

    public void SwitchOpenObcets2()
    {
        if (isEnemyShow)
        {
            Debug.Log("switc2");
            isRunOpen = false;
            runCanvas.SetActive(isRunOpen);
            runObje.SetActive(isRunOpen);
            fightCanvas.SetActive(!isRunOpen);
            fightObje.SetActive(!isRunOpen);
        }
    }


    public void CloseAllObcejects()
    {
        isEnemyShow = false;
        // Hides the first child of this object, then calls LoadNextScene on SceneMAnager.instance.
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        SceneMAnager.instance.LoadNextScene();
    }

}
