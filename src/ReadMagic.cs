/*
 * Runs the spell-typing attack. Each string submitted from the input field goes through ReadInput,
 * which keeps it only if it names a spell in magicDamageLists. OpenInputField starts a
 * three-second window. When the window ends, CloseInputField totals the kept spells against the
 * enemy's favourite, sends the sum to Enemy.TakeDamage and hides the field. Favourite spells deal
 * their full table value and other spells a tenth of it, using integer division. The kept list and
 * the total are reset after each attack, so windows never add to each other.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class ReadMagic : MonoBehaviour
{
    public Enemy enemy;
    /// <summary>
    /// Maps each spell name to its base damage. It is a list of pairs rather than a dictionary, so
    /// lookups scan it with Any or Find and only the first pair with a given key counts.
    /// </summary>
    public List<KeyValuePair<string, int>> magicDamageLists = new List<KeyValuePair<string, int>>();
    public List<string> magicList = new List<string>();
    /// <summary>
    /// Spells accepted in the current window, duplicates included, so a spell typed twice counts
    /// twice.
    /// </summary>
    public List<string> inpuMagicList = new List<string>();
    public TMP_InputField tMP_InputField;
    public int totalDamage = 0;


    void Start()
    {
        magicDamageLists.Add(new KeyValuePair<string, int>("kes biç", 100));
        magicDamageLists.Add(new KeyValuePair<string, int>("ez geç", 100));
        magicDamageLists.Add(new KeyValuePair<string, int>("beni sev", 100));
        magicDamageLists.Add(new KeyValuePair<string, int>("hile", 1000));
        enemy = FindObjectOfType<Enemy>();
    }

    public void ReadMagicAndCalulatDamage()
    {
        foreach (var listItem in magicDamageLists)
        {
        }
    }

    public void ReadInput(string magic)
    {
        if (magicDamageLists.Any(x => x.Key == magic))
        {
            inpuMagicList.Add(magic);
        }
        else
        {
            Debug.Log("yanlış büyü yazıldı");
        }
        Debug.Log(magic);
        // The field is cleared and refocused after every submission, valid or not, so the next
        // spell can be typed at once.
        ClearInput();

    }

    public void ClearInput()
    {
        tMP_InputField.text = "";
        tMP_InputField.ActivateInputField();
    }

    public void OpenInputField()
    {
        // Started by name, so the coroutine must keep the name CloseInputField. The field hides
        // three seconds after this call, not after the last keystroke.
        StartCoroutine("CloseInputField");
    }

    public IEnumerator CloseInputField()
    {
        yield return new WaitForSeconds(3f);
        TotalDamage(enemy.EnemyType, enemy.favMagic);
        tMP_InputField.gameObject.SetActive(false);
    }

    public void TotalDamage(string enemyType, string favMagic)
    {
        // Worked example: with favourite "ez geç" and typed "ez geç" and "hile", the total is 100
        // + 1000 / 10 = 200.
        foreach (string magic in inpuMagicList)
        {
            if (magic == favMagic)
            {
                // Every kept spell passed the key check in ReadInput, so Find returns a real pair
                // here.
                var correcDamageType = magicDamageLists.Find(x => x.Key == magic);
                if (correcDamageType.Value >= 0)
                {
                    totalDamage += correcDamageType.Value;
                }
                else
                {
                    Debug.Log("hasar değeri negatif ya da null");
                }
            }
            else
            {
                var notFavMagicDamageType = magicDamageLists.Find(x => x.Key == magic);
                if (notFavMagicDamageType.Value >= 0)
                {
                    Debug.Log("not fav magic damage : " + notFavMagicDamageType.Value);
                    totalDamage += notFavMagicDamageType.Value / 10;
                }
                else
                {
                    Debug.Log("hasar değeri negatif ya da null");
                }
            }

        }
        enemy.TakeDamage(totalDamage);
        totalDamage = 0;
        ClearInputMagicList();

    }

    public void ClearInputMagicList()
    {
        inpuMagicList.Clear();
    }
}
