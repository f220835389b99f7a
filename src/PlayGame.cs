/*
 * Hooks the play button to switch the music to track 2 and load the first hole scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class PlayGame : MonoBehaviour
{
    public Button playButton;
    private MusicManager musicManager;

    void Start()
    {
        playButton.onClick.AddListener(LoadScene);
        // Looked up once at Start. The shared MusicManager survives scene loads.
        musicManager = GameObject.FindObjectOfType<MusicManager>();
    }

    void LoadScene()
    {
        musicManager.SwitchToTrack2();
        SceneManager.LoadScene("hole1");
    }
}
