/*
 * Counts objects tagged "Kup" inside the door's trigger in GameManager.doorCount, adding on entry
 * and subtracting on exit, so two cubes resting inside give 2. GameManager is looked up in Awake,
 * before any trigger can fire.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    private GameManager gameManager;
    private void Awake()
    {
        gameManager = FindObjectOfType<GameManager>();
    }
    private void OnCollisionEnter2D(Collision2D other)
    {

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Kup"))
        {
            gameManager.doorCount++;
            Debug.Log("değdi");
        }
    }
     void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Kup"))
        {
            gameManager.doorCount--;
            Debug.Log("geçti gitti");
        }
    }


    

}
