/*
 * Applies the saved volume at scene start, using 100 when none is saved and the same divide-by-50
 * scale as the settings screens.
 */
using UnityEngine;

public class VolumeSave : MonoBehaviour
{

    void Start()
    {
        AudioListener.volume = (PlayerPrefs.GetFloat("Volume", 100.0f)) / 50;
    }
}
