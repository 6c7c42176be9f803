/*
 * Menu button handlers that show or hide their panels, quit the application or load scene 1. The
 * volume slider drives the audio source every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public Image settingImg;
    public Image BestScoreImg;
    public Image AboutMeImg;
    public Text bestScoreText;
    public AudioSource myAudio;
    public Slider VolumeSlider;
    public Image soundIMG;
    public Text txtBestScore;
    void Start()
    {
        // Replaces the Inspector value with the AudioSource on this same object, so one must be
        // attached.
        myAudio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // The audio source follows the slider each frame, so a slider change takes effect at once.
        myAudio.volume = VolumeSlider.value;
    }

    public void Settings()
    {
        settingImg.gameObject.SetActive(true);
    }
    public void ExitSetting()
    {
        settingImg.gameObject.SetActive(false);
    }
    public void BestScore()
    {
        BestScoreImg.gameObject.SetActive(true);
    }
    public void ExitBestScore()
    {
        BestScoreImg.gameObject.SetActive(false);
    }
    public void AboutMe()
    {
        AboutMeImg.gameObject.SetActive(true);
    }
    public void ExitAboutMe()
    {
        AboutMeImg.gameObject.SetActive(false);
    }
    public void Sound()
    {
        soundIMG.gameObject.SetActive(true);
    }
    public void ExitSound()
    {
        soundIMG.gameObject.SetActive(false);
    }
    public void QuitGame()
    {
        Application.Quit();
    }
    public void Play()
    {
        // Loads the scene at build index 1, the one after the scene that Return loads.
        SceneManager.LoadScene(1);
    }
}
