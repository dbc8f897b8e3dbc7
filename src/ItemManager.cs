/*
 * Shows child objects of this object according to item strings stored in GameData. Start hides
 * every child, then UpdateItem activates KurabiyeBtn when the list contains "10" and SoğukBaklava
 * when it contains "15". Calling UpdateItem again only activates children and never hides them.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour
{
   public static ItemManager instance {get; private set;}

    private void Start()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        

       UpdateItem();
    }

    private void Update()
    {
        
    }

   public void UpdateItem()
{
    // "KurabiyeBtn" objesini bul ve gerekli kontrolleri yap
    if (GameData.instance.items.Contains("10"))
    {
        // Find searches direct children by name, and a missing child gives null, so that entry is
        // skipped silently.
        GameObject cookieObj = transform.Find("KurabiyeBtn")?.gameObject;
        if (cookieObj != null)
        {
            cookieObj.SetActive(true);
        }
    }
    else
    {
        Debug.Log("kurabiye bulunamadı sssssssssssss");
    }

    // "SoğukBaklava" objesini bul ve gerekli kontrolleri yap
   if (GameData.instance.items.Contains("15"))
    {
        GameObject coldBaklavaObj = transform.Find("SoğukBaklava")?.gameObject;
        if (coldBaklavaObj != null)
        {
            coldBaklavaObj.SetActive(true);
        }
    }
    else
    {
        Debug.Log("Baklava yoook");
    }
}


}
