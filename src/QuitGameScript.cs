/*
 * Wires the quit button to Application.Quit, which closes a built player but does nothing in the
 * editor.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitGameScript : MonoBehaviour
{

    public Button quitButton;
    void Start()
    {
        quitButton.onClick.AddListener(QuitGame);
    }

    void QuitGame()
    {
        Application.Quit();
    }
}
