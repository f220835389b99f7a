/*
 * Writes the name field's text to PlayerPrefs under "Name6" on every edit.
 */
using UnityEngine;
using TMPro;

public class PlayerNameStorage : MonoBehaviour
{
    public TMP_InputField playerNameInput;  // Reference to the input field

    void Start()
    {
        // Add a listener for the input field value change event
        playerNameInput.onValueChanged.AddListener((a) => StorePlayerName());
    }

    void StorePlayerName()
    {
        // Store the player's name in PlayerPrefs
        PlayerPrefs.SetString("Name6", playerNameInput.text);
        // Saving on every change keeps the stored name current even if the game closes mid-edit.
        PlayerPrefs.Save();  // Save the PlayerPrefs to make sure it's persisted
    }
}
