/*
 * Moves the player's heart during the dodge phase and turns bullet hits into health loss. The
 * Input System delivers movement through OnMove, and FixedUpdate applies it through the
 * Rigidbody2D. Health lives in GameData so it persists across scenes, and every change rewrites
 * the HPInfo label from GameData's values. At zero health the battle closes and the previous scene
 * loads. EatCooki heals and consumes a matching item.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class HeartController : MonoBehaviour
{
    public float speed = 5f;
    private Vector2 movDir;
    private Rigidbody2D rb;
    [SerializeField] private TMP_Text HPInfo;
    BattlerManager battlerManager;
    public int health;
    int maxHealth= 30;
    void Start()
    {
        battlerManager = FindObjectOfType<BattlerManager>();
        rb = GetComponent<Rigidbody2D>();
        movDir = Vector2.zero;
        health = maxHealth;
        HPInfo.text = GameData.instance.playerHealth.ToString() + "/" + GameData.instance.playerHealthMax.ToString();
    }

    /// <summary>
    /// Normalizing keeps diagonal input as fast as straight input: (1, 1) becomes about (0.71,
    /// 0.71), so the heart moves 5 units per second whatever direction is held.
    /// </summary>
    void FixedUpdate()
    {
        // Hareket yönünü normalize et
        movDir.Normalize();

       // Rigidbody2D bileşeni kullanarak hareketi uygula
        rb.MovePosition(rb.position + movDir * speed * Time.fixedDeltaTime);
    }


    /// <summary>
    /// Called by name with the Move action's value, which is stored until the next FixedUpdate uses
    /// it.
    /// </summary>
    void OnMove(InputValue ınputValue)
    {
        movDir = ınputValue.Get<Vector2>(); // OnMove methodu imple edildiğinden
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Bullet"))
        {
            GameData.instance.AddHealthValue(-1);//damage point
            HPInfo.text = GameData.instance.playerHealth.ToString() + "/" + GameData.instance.playerHealthMax.ToString();
            // Deactivating the bullet stops it from counting as a hit again.
            other.gameObject.SetActive(false);
            if (GameData.instance.playerHealth <= 0)
            {  battlerManager.CloseAllObcejects();
                SceneMAnager.instance.LoadPreviausScene();
                // Hits remove one point each and the check follows every hit, so starting from 0
                // this leaves the player with 5 health.
                GameData.instance.AddHealthValue(5);
            }

        }
    }
    
    /// <summary>
    /// Heals by addedValue, capped at playerHealthMax, and removes the first item string equal to
    /// that number. For example, EatCooki(10) removes "10", the entry GameData starts with.
    /// </summary>
    public void EatCooki(int addedValue)
    {

        GameData.instance.AddHealthValue(addedValue);
         if(GameData.instance.items.Contains(addedValue.ToString())){
            GameData.instance.RemoveItem(addedValue.ToString());
        }

        HPInfo.text = GameData.instance.playerHealth.ToString() + "/" + GameData.instance.playerHealthMax.ToString();

        
        
    }

}
