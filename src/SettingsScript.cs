/*
 * Drives a standalone settings screen. On Start it creates any missing PlayerPrefs defaults, sets
 * the slider ranges, loads the saved values into the sliders, and attaches listeners that save
 * each change at once and update its label. Volume changes also set the global AudioListener
 * volume, scaled so 100 maps to 2. The return button loads the title screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class SettingsScript : MonoBehaviour
{   
    public Slider volumeSlider;
    public TextMeshProUGUI volumeLabel;
    public Slider fovSlider;
    public TextMeshProUGUI fovLabel;
    public Slider sensitivitySlider;
    public TextMeshProUGUI sensitivityLabel;
    public Button settingsReturnButton;

    void Start(){
        settingsReturnButton.onClick.AddListener(ReturnToTitle);
        SetDefaultPlayerPrefs();
        DefineSettings();

        // These values are set before any listener is attached, so they save nothing. The direct
        // Adjust calls below then fill the labels and apply the saved volume.
        volumeSlider.value = PlayerPrefs.GetFloat("Volume");
        fovSlider.value = PlayerPrefs.GetFloat("FOV");
        sensitivitySlider.value = PlayerPrefs.GetFloat("Sensitivity");

        volumeSlider.onValueChanged.AddListener(AdjustVolume);
        AdjustVolume(PlayerPrefs.GetFloat("Volume"));
        sensitivitySlider.onValueChanged.AddListener(AdjustSensitivity);
        AdjustSensitivity(PlayerPrefs.GetFloat("Sensitivity"));
        fovSlider.onValueChanged.AddListener(AdjustFOV);
        AdjustFOV(PlayerPrefs.GetFloat("FOV"));
    }
    /// <summary>
    /// Writes defaults only for keys never saved (volume 100, FOV 60, sensitivity 1), leaving
    /// existing choices intact.
    /// </summary>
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

    void DefineSettings(){
        volumeSlider.minValue = 0.0f;
        volumeSlider.maxValue = 100.0f;
        volumeSlider.wholeNumbers = true;
        // Sensitivity stays continuous between 0.01 and 20, while volume and FOV snap to whole
        // numbers.
        sensitivitySlider.minValue = 0.01f;
        sensitivitySlider.maxValue = 20.0f;
        fovSlider.minValue = 60.0f;
        fovSlider.maxValue = 90.0f;
        fovSlider.wholeNumbers = true;
    }

    public void AdjustVolume(float volume){
        PlayerPrefs.SetFloat("Volume", volume);
        PlayerPrefs.SetFloat("Volume", volume);
        PlayerPrefs.Save();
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
        // Up to two decimals, so 1.5 shows as 1.5 and 0.013 as 0.01.
        sensitivityLabel.text = sensitivity.ToString("0.##");
    }

    public void AdjustGameVolume(float volume){
        // Divides by 50, so a saved 75 gives AudioListener.volume 1.5.
        AudioListener.volume = volume / 50;
    }

    public void ReturnToTitle(){
        SceneManager.LoadScene("Title Screen");
    }
}
