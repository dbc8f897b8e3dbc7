/*
 * Holds the current enemy's health and favourite spell and reacts to hits from Damager and
 * ReadMagic. TakeDamage updates the health and damage labels. Two seconds later it either returns
 * the battle to the run phase or, at zero or below, ends the battle and hides the enemy's parent
 * object. Mearcy ends the battle early only when health is low enough.
 */
using TMPro;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    // enemy characteristic
    public string EnemyType;
    /// <summary>
    /// ReadMagic.TotalDamage compares typed spells with this string, and a match deals the full
    /// spell damage.
    /// </summary>
    public string favMagic;
    public int enemyHealt; // düşman canı
    public int enmeyMaxHealt;
    // end enemy characteristic
    [SerializeField] private TMP_Text enemyHealtText;
    [SerializeField] private TMP_Text damageText;
    public GameObject battlerManager;

    void Start()
    {
        enemyHealt = enmeyMaxHealt;
        enemyHealtText.text = enemyHealt.ToString();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void TakeDamage(int damege)
    {
        // Health has no lower clamp, so it can go negative and the label shows that value.
        enemyHealt -= damege;
        enemyHealtText.text = enemyHealt.ToString();
        damageText.text = "-" + damege.ToString();
        // GoToBatleManager is invoked by name; each hit schedules its own call.
        Invoke("GoToBatleManager", 2f);
    }

    void GoToBatleManager()
    {
        if (enemyHealt > 0)
        {
            battlerManager.GetComponent<BattlerManager>().SwitchOpenObcets();
        }
        else
        {
            battlerManager.GetComponent<BattlerManager>().CloseAllObcejects();
            transform.parent.gameObject.SetActive(false);
        }

    }

    public void Mearcy()
    {
        // Sparing works only at or below a fifth of max health. With max 100, health 20 gives 100
        // <= 100 and ends the battle, while health 21 gives 105 and sends the player back to
        // dodging.
        if (enemyHealt * 5 <= enmeyMaxHealt)
        {
            battlerManager.GetComponent<BattlerManager>().CloseAllObcejects();
            transform.parent.gameObject.SetActive(false);
        }
        else battlerManager.GetComponent<BattlerManager>().SwitchOpenObcets();
    }
}
