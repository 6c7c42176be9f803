/*
 * Button handler that loads the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndOfTheGame : MonoBehaviour
{
    public void Return()
    {
        SceneManager.LoadScene(0);
    }
}
