/*
 * Each physics step this eases the object toward the target's position plus offset with
 * SmoothDamp, keeping its own z; damping is roughly the smoothing time.
 */
using UnityEngine;

public class NPCFollow : MonoBehaviour
{
    [SerializeField] private float damping;
    [SerializeField] private Vector3 offset;

    public Transform target;

    private Vector3 targetPos;
    private Vector3 velocity = Vector3.zero;

    private void FixedUpdate()
    {
        targetPos = target.position + offset;
        targetPos.z = transform.position.z;

        transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref velocity, damping);
    }
}
