/*
 * Toggles pause with Escape or the resume button. Pausing freezes time, shows the cursor and pause
 * menu, and disables the camera and putting components. On resume, a coroutine re-enables putting
 * half a second later. The settings panel loads volume, FOV and sensitivity from PlayerPrefs into
 * sliders, and each slider change is saved at once; volume also sets the global AudioListener
 * volume. Quitting goes through a confirmation dialog, then sets quitFlag and toggles pause once
 * more, which loads the title screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;

public class PauseManager : MonoBehaviour
{
    private bool isPaused = false;
    public FreeLookMouseControl freeLookMouseControl;
    public CameraSwitcher cameraSwitcher;
    public Player_Camera_Zoom_Control player_Camera_Zoom_Control;
    public PuttScript puttScript;

    public GameObject pauseMenuUI;
    public GameObject confirmationDialog;
    public GameObject settingsBox;

    public Slider volumeSlider;
    public TextMeshProUGUI volumeLabel;
    public Slider fovSlider;
    public TextMeshProUGUI fovLabel;
    public Slider sensitivitySlider;
    public TextMeshProUGUI sensitivityLabel;

    public Button resumeButton;
    public Button settingsButton;
    public Button settingsReturnButton;
    public Button quitButton;
    public Button quitYesButton;
    public Button quitNoButton;

    /// <summary>
    /// Set only by QuitToMainMenu. PauseGame checks it after toggling to decide whether to leave
    /// the scene.
    /// </summary>
    public bool quitFlag = false;

    void Start()
    {
        resumeButton.onClick.AddListener(PauseGame);
        settingsButton.onClick.AddListener(OpenSettings);
        settingsReturnButton.onClick.AddListener(CloseSettings);
        quitButton.onClick.AddListener(QuitConfirmBox);
        quitYesButton.onClick.AddListener(QuitToMainMenu);
        quitNoButton.onClick.AddListener(CancelQuit);

        // Defaults must exist before OpenSettings reads them, because PlayerPrefs.GetFloat returns
        // 0 for a missing key.
        SetDefaultPlayerPrefs();
        DefineSettings();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) 
        {
            PauseGame();
        }
    }

    void SetDefaultPlayerPrefs()
    {
        if (!PlayerPrefs.HasKey("Volume"))
        {
            PlayerPrefs.SetFloat("Volume", 100.0f);
        }
        if (!PlayerPrefs.HasKey("FOV"))
        {
            PlayerPrefs.SetFloat("FOV", 60.0f);
        }
        if (!PlayerPrefs.HasKey("Sensitivity"))
        {
            PlayerPrefs.SetFloat("Sensitivity", 1.0f);
        }
        PlayerPrefs.Save();
    }

    public void PauseGame()
    {
        // Toggle the pause state
        isPaused = !isPaused;

        Cursor.visible = isPaused;
        EventSystem.current.SetSelectedGameObject(null);

        // Pause/resume the game by changing the time scale
        Time.timeScale = isPaused ? 0 : 1;

        // Toggle the active state of gameplay elements
        freeLookMouseControl.enabled = !isPaused;
        cameraSwitcher.enabled = !isPaused;
        player_Camera_Zoom_Control.enabled = !isPaused;
        // Putting is disabled on both pause and resume. After a resume, EnablePutt turns it back
        // on following a 0.5-second delay.
        puttScript.enabled = false;
        pauseMenuUI.SetActive(isPaused);
        if (!isPaused)
        {
            StartCoroutine(EnablePutt());
        }
        // Because quitFlag is set while paused, this toggle unpauses first, so the title screen
        // loads with timeScale back at 1.
        if (quitFlag)
        {
            SceneManager.LoadScene("Title Screen");
        }
    }

    void DefineSettings(){
        volumeSlider.minValue = 0.0f;
        volumeSlider.maxValue = 100.0f;
        volumeSlider.wholeNumbers = true;
        // Sensitivity keeps fractional values from 0.01 to 20. Volume (0 to 100) and FOV (60 to
        // 90) snap to whole numbers.
        sensitivitySlider.minValue = 0.01f;
        sensitivitySlider.maxValue = 20.0f;
        fovSlider.minValue = 60.0f;
        fovSlider.maxValue = 90.0f;
        fovSlider.wholeNumbers = true;
    }

    public void OpenSettings()
    {
        settingsBox.SetActive(true);

        volumeSlider.value = PlayerPrefs.GetFloat("Volume");
        fovSlider.value = PlayerPrefs.GetFloat("FOV");
        sensitivitySlider.value = PlayerPrefs.GetFloat("Sensitivity");

        // Removing before adding keeps one listener per slider, even when the panel is opened many
        // times.
        volumeSlider.onValueChanged.RemoveListener(AdjustVolume);
        volumeSlider.onValueChanged.AddListener(AdjustVolume);
        // Called directly so the labels and game volume show the saved values even when setting
        // the slider raised no change event.
        AdjustVolume(PlayerPrefs.GetFloat("Volume"));
        sensitivitySlider.onValueChanged.RemoveListener(AdjustSensitivity);
        sensitivitySlider.onValueChanged.AddListener(AdjustSensitivity);
        AdjustSensitivity(PlayerPrefs.GetFloat("Sensitivity"));
        fovSlider.onValueChanged.RemoveListener(AdjustFOV);
        fovSlider.onValueChanged.AddListener(AdjustFOV);
        AdjustFOV(PlayerPrefs.GetFloat("FOV"));
    }

    public void CloseSettings()
    {
        settingsBox.SetActive(false);
    }

    public void AdjustVolume(float volume){
        PlayerPrefs.SetFloat("Volume", volume);
        PlayerPrefs.SetFloat("Volume", volume);
        PlayerPrefs.Save();
        // Volume shows as a whole number. Sensitivity below uses up to two decimals, so 0.013
        // shows as 0.01.
        volumeLabel.text = volume.ToString("0");
        AdjustGameVolume(PlayerPrefs.GetFloat("Volume"));
    }
    
    public void AdjustFOV(float fov){
        PlayerPrefs.SetFloat("FOV", fov);
        PlayerPrefs.SetFloat("FOV", fov);
        PlayerPrefs.Save();
        fovLabel.text = fov.ToString("0");
    }

    public void AdjustSensitivity(float sensitivity){
        PlayerPrefs.SetFloat("Sensitivity", sensitivity);
        PlayerPrefs.SetFloat("Sensitivity", sensitivity);
        PlayerPrefs.Save();
        sensitivityLabel.text = sensitivity.ToString("0.##");
    }

    public void QuitConfirmBox()
    {
        confirmationDialog.SetActive(true);   
    }

    /// <summary>
    /// The flag is set before toggling because PauseGame is what performs the scene load.
    /// </summary>
    public void QuitToMainMenu()
    {
        quitFlag = true;
        PauseGame();
    }

    public void CancelQuit()
    {
        confirmationDialog.SetActive(false);
    }

    public void AdjustGameVolume(float volume){
        // Maps the 0 to 100 slider onto 0 to 2, so the default of 100 gives AudioListener.volume 2
        // and 50 gives 1.
        AudioListener.volume = volume / 50;
    }

    private IEnumerator EnablePutt()
    {
        // WaitForSeconds uses scaled time. This runs only after a resume, when timeScale is back
        // at 1.
        yield return new WaitForSeconds(0.5f);
        puttScript.enabled = true;
    }
}
