using UnityEngine;

public class tagManager : MonoBehaviour
{
    /// <summary>
    /// Static, so CameraFollow reads it without an instance.
    /// </summary>
    public static string player_tag = "Player";
}
