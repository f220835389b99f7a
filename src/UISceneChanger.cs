/*
 * Loads whichever scene name it is given, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UISceneChanger : MonoBehaviour
{
    public void ChangeScene(string sceneName){
        SceneManager.LoadScene(sceneName);
    }
}
