/*
 * Keeps player health and the item list across scene loads as a single shared instance. The first
 * GameData to wake stores itself in instance and survives loads, and any later copy destroys
 * itself, so values from earlier scenes are kept. Health changes go through AddHealthValue, which
 * caps at playerHealthMax.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static GameData instance { get; private set; }

    public int playerHealth = 30;
    public int playerHealthMax = 30;
    public List<string> items = new List<string>();
    public List<Dictionary<string, int>> itemTableLists = new List<Dictionary<string, int>>();

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;

        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        Dictionary<string, int> itemTable = new Dictionary<string, int>();
        itemTable.Add("kurabiye", 10);
        // The table is added to the list by reference, so the Baklava entry added next also
        // appears in the listed table.
        itemTableLists.Add(itemTable);
        itemTable.Add("Baklava", 15);
        items.Add("10"); // ilk kurabiye pozisyonu
    }

    public void AddHealthValue(int addedValue)
    {
        playerHealth += addedValue;
        // Only the top is capped: 28 + 5 gives 30, while damage can take health below zero.
        if (playerHealth > playerHealthMax) playerHealth = playerHealthMax;
    }

    public void AddItem(string item)
    {
        Debug.Log("item eklendiiii" + item);
        items.Add(item);
    }

    public void RemoveItem(string item)
    {
        items.Remove(item);
    }

}
