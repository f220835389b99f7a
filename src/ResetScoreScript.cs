/*
 * Pressing L reseeds the local PlayerPrefs name and score entries through ScoreManager.
 */
using UnityEngine;
public class ResetScoreScript : MonoBehaviour
{
    void Update()
    {
        // Check if the "L" key is pressed
        if (Input.GetKeyDown(KeyCode.L))
        {
            ScoreManager.instance.InitializeLeaderboard();
            Debug.Log("Leaderboards Reset");
        }
    }
}
