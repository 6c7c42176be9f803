/*
 * Keeps the camera at the offset from the player that it had at start.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public GameObject player;
    public Vector3 offset;
    void Start()
    {
        // Example: camera (0,1,-10), player (2,0,0) gives offset (-2,1,-10).
        offset = transform.position - player.transform.position;
    }

    void LateUpdate()
    {
        transform.position = player.transform.position + offset;
    }
}
