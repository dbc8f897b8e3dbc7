/*
 * Holds the door count that Door updates, and shows the red door's sprite and sets isDoorOpen at
 * start.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public float doorCount;
    public GameObject RedDoor;
    public bool isDoorOpen;

    void Start()
    {
        RedDoor.GetComponent<SpriteRenderer>().enabled = true;
        isDoorOpen = true;
    }
    void Update()
    {
    }
}
