/*
 * Drives the timed strike of the fight phase. While that phase is active and the marker may move,
 * the marker sweeps along local x between -5 and 5. Pressing Space freezes it, and two seconds
 * later Damage turns the marker's distance from the centre into damage on Enemy. Five seconds
 * after that the marker is freed again, while Enemy switches the battle back to the run phase.
 */
using UnityEngine;

public class Damager : MonoBehaviour
{
    public bool canMove = true;


    /// <summary>
    /// Damage per unit of distance left inside aimRange.
    /// </summary>
    int damagePerUnit = 100; //Veri noktası X hasarı verir
    float maxTime = 5;

    /// <summary>
    /// Half-width of the hit zone around local x = 0. A strike beyond it deals nothing.
    /// </summary>
    float aimRange = 2.0f; //nişan açığı
    Rigidbody2D rb;

    Enemy enemy;
    BattlerManager battlerManager;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        enemy = FindObjectOfType<Enemy>();
        battlerManager = FindObjectOfType<BattlerManager>();

    }

    // Update is called once per frame
    void Update()
    {
        if (canMove && !battlerManager.isRunOpen && battlerManager.isEnemyShow) Oscillating();
        if (canMove && !battlerManager.isRunOpen && battlerManager.isEnemyShow && Input.GetKeyDown(KeyCode.Space))
        {
            canMove = false;
            Invoke("Damage", 2f);
        }
    }

    private void Damage()
    {
        // Worked example: x = 0.5 gives (2 - 0.5) * 100 = 150 damage, and x = -1.9 gives 10 after
        // truncation. Any |x| >= 2 sends 0, which still goes through TakeDamage, so the phase
        // switch still happens.
        float distanceInsideAim = aimRange - Mathf.Abs(transform.localPosition.x);
        if (distanceInsideAim > 0)
        {
            float damage = distanceInsideAim * damagePerUnit;
            enemy.TakeDamage((int)damage);
        }
        else
        {
            enemy.TakeDamage(0);
            Debug.Log(transform.localPosition);
        }

        Invoke("SetCanMoveValue", maxTime);
    }

    private void Oscillating()
    {
        float amplitude = 5f; // 5 ile -5 arasında osilasyon yapacak şekilde genlik belirliyoruz
        float cycleLength = amplitude * 2; // Bir salınımın uzunluğu, 5 ile -5 arasındaki mesafe

        float oscillationSpeed = 20f; // İstenilen hareket hızı
        // PingPong runs from 0 to 10 and back at 20 units per second, so x sweeps -5 to 5 in half
        // a second. For example, Time.time 0.6 gives PingPong(12, 10) = 8, so x = 3. Because it
        // follows Time.time, a freed marker jumps to the current sweep position rather than
        // resuming where it froze.
        float positionX = -amplitude + Mathf.PingPong(Time.time * oscillationSpeed, cycleLength);
        Vector3 newPosition = new Vector3(positionX, transform.localPosition.y, transform.localPosition.z);
        transform.localPosition = newPosition;
    }

    public void SetCanMoveValue()
    {
        canMove = true;
    }
}
