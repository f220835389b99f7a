/*
 * Limits the name field to 11 characters and enables the continue button only while the field
 * holds between 1 and 11 characters.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class InputController : MonoBehaviour
{
    public TMP_InputField mainInputField;
    public Button continueButton;

    void Start()
    {
        mainInputField.characterLimit = 11;
        
        // Disable the continue button at the start
        continueButton.interactable = false;

        // Add a listener to the input field to check for changes
        mainInputField.onValueChanged.AddListener(a => ValueChangeCheck());
    }

    /// <summary>
    /// The upper bound matches the characterLimit set in Start.
    /// </summary>
    public void ValueChangeCheck()
    {
        // Enable the button if there is text in the input field
        continueButton.interactable = mainInputField.text.Length >= 1 && mainInputField.text.Length <= 11;
    }
}
