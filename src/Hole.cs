/*
 * Ends a hole when the player ball collides with it. Putting is disabled, and after a one-second
 * wait the shot count becomes a golf score name that fades in. The result is then sent to
 * ScoreManager's scoreboard, and a left click loads the next scene in build order, wrapping to the
 * first. Each step runs in a coroutine started by the previous one.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Hole : MonoBehaviour
{
    public PuttScript puttScript;
    [SerializeField]
    private GameObject player;

    public int par = 2;
    public TextMeshProUGUI scoreText;

    public int strokes;

    void OnCollisionEnter(Collision collision) 
    {
        if (collision.gameObject == player) 
        {
            puttScript.enabled = false;
            StartCoroutine(WaitForSound());
        }
    }

    void AfterSound()
    {
        strokes = puttScript.shotCount;

        // Score relative to par: for example, 3 strokes on par 2 gives 1, a Bogey.
        int score = strokes - par;

        string name = "";

        switch(score) 
        {
            case -3:
                name = "Albatross";
                break;
            case -2:
                name = "Eagle";
                break;
            case -1:
                name = "Birdie";
                break;
            case 0:
                name = "Par";
                break;
            case 1:
                name = "Bogey";
                break;
            case 2:
                name = "Double Bogey";
                break;
            default:
                // Outside -3 to 2, scores above 2 show with a plus sign, such as +3, and scores
                // below -3 show as the bare negative number.
                name = score > 2 ? "+" + score.ToString() : score.ToString();
                break;
        }

        // Checked after the switch so a single stroke overrides the name from the score; for
        // example, 1 stroke on par 2 would otherwise read Birdie.
        if (strokes == 1)
        {
            name = "Hole in One!";
        }

        scoreText.text = name; 
        StartCoroutine(FadeInText(scoreText));
    }
    IEnumerator FadeInText(TextMeshProUGUI text) 
    {
        text.color = new Color(text.color.r, text.color.g, text.color.b, 0);

        while(text.color.a < 1)
        {
            // Alpha rises by deltaTime / 0.25 each frame, so the fade lasts about a quarter
            // second.
            text.color = new Color(text.color.r, text.color.g, text.color.b, text.color.a + (Time.deltaTime / 0.25f));
            yield return null;
        }
        yield return new WaitForSeconds(1);
        StartCoroutine(WaitAndLoadNextScene());
    }

    IEnumerator WaitAndLoadNextScene()
    {
        // Expects the hole number to start at the fifth character of the scene name, so "hole3"
        // parses to 3. Otherwise the scoreboard is not updated.
        if (int.TryParse(SceneManager.GetActiveScene().name.Substring(4), out int sceneNumber))
        {
            ScoreManager.instance.ToggleScoreboard(true);
            ScoreManager.instance.UpdateStrokes(sceneNumber, strokes);
        }
        else
        {
            Debug.LogError("The scene name does not contain a valid hole number.");
        }
        yield return new WaitUntil(() => Input.GetMouseButtonDown(0));

        // Hides the score label again before the scene changes.
        scoreText.color = new Color(scoreText.color.r, scoreText.color.g, scoreText.color.b, 0);
        ScoreManager.instance.ToggleScoreboard(false);
        // The modulo wraps the last scene back to index 0; for example, index 4 of 5 scenes loads
        // scene 0.
        SceneManager.LoadScene((SceneManager.GetActiveScene().buildIndex + 1) % SceneManager.sceneCountInBuildSettings);
    }

    IEnumerator WaitForSound() 
    {
        yield return new WaitForSeconds(1);
        AfterSound();
    }
}
