/*
 * Fires projectiles at the target during the run phase. Every 0.5 seconds SpawnBullet places a
 * bullet prefab at a random offset around the target and pushes it toward the target with an
 * impulse. Each bullet is kept in bulletList. Once BattlerManager leaves the run phase, every tick
 * deactivates all listed bullets instead of spawning. HeartController deactivates single bullets
 * as they touch it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public GameObject target;
    public GameObject bulletPrefab;
    bool isAtacking;
    BattlerManager battlerManager;
    /// <summary>
    /// Impulse size, so a bullet's starting speed is this divided by its Rigidbody2D mass.
    /// </summary>
    int forcePower = 4; // Kuvvetin büyüklüğü
    /// <summary>
    /// Gains one entry per spawn and is never trimmed, so deactivated bullets stay listed.
    /// </summary>
    public List<GameObject> bulletList;

    void Start()
    {
        // Started by method name, so renaming SpawnBullet stops spawning. The first call runs
        // after Start has finished, by which time battlerManager is set.
        InvokeRepeating("SpawnBullet", 0f, 0.5f);
        battlerManager = FindObjectOfType<BattlerManager>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void SpawnBullet()
    {
        if (battlerManager.isRunOpen)
        {
            // The integer overload of Random.Range excludes its upper bound, so each offset is a
            // whole number from -5 to 4.
            int maxX = 5;
            int maxY = 5;
            // Define the range around the target position
            float randomX = Random.Range(-maxX, maxX);
            float randomY = Random.Range(-maxY, maxY);

            Vector3 randomOffset = new Vector3(randomX, randomY, 0f);
            // Spawn the bullet at the target position
            GameObject spawnedBullet = Instantiate(bulletPrefab, target.transform.position + randomOffset, Quaternion.identity);
            bulletList.Add(spawnedBullet);

            Rigidbody2D bulletRigidbody2D = spawnedBullet.GetComponent<Rigidbody2D>();

            if (bulletRigidbody2D != null)
            {
                // The (0.002, 0, 0.002) nudge keeps the direction non-zero when the offset is (0,
                // 0): the difference is then (0.002, 0), which normalizes to (1, 0). For an offset
                // like (3, -4) the nudge barely matters and the direction is about (-0.6, 0.8).
                Vector2 forceDirection = (target.transform.position + new Vector3(0.001f, 0f, 0.001f) * 2f - spawnedBullet.transform.position).normalized;
                bulletRigidbody2D.AddForce(forceDirection * forcePower, ForceMode2D.Impulse);
            }
            else
            {
                Debug.LogError("Rigidbody2D component not found on the Bullet GameObject.");
            }
        }
        else
        {
            // Runs on every tick outside the run phase, so already inactive bullets are
            // deactivated again.
            DeactivateBullets();
        }


    }

    void DeactivateBullets()
    {
        foreach (GameObject bullet in bulletList)
        {
            bullet.SetActive(false);
        }
    }
}
