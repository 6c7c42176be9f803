/*
 * Finds the player by tag once, then after each frame's updates moves the camera's x to the
 * player's x, clamped to [minX, maxX]; y and z stay put.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private Transform PlayerTarget; // object that we want to follow
    private Vector3 tempPos;
    [SerializeField]
    private float minX;
    [SerializeField]
    private float maxX;

    void Start()
    {
        PlayerTarget = GameObject.FindWithTag(tagManager.player_tag).transform;
    }

    void LateUpdate()
    {
        // Skips the frame if the target is missing or destroyed.
        if (!PlayerTarget)
        {
            return;
        }
        tempPos = transform.position;
        tempPos.x = PlayerTarget.position.x;

        // Example: minX 0, maxX 10, player x 12 gives camera x 10.
        if (tempPos.x < minX)
        {
            tempPos.x = minX;
        } else if (tempPos.x > maxX)
        {
            tempPos.x = maxX;
        }
        transform.position = tempPos;
    }
}
