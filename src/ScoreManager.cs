/*
 * Tracks strokes per hole on a scoreboard that survives scene loads through a static instance. The
 * last text slot holds the running total, and the other slots hold each hole's count. Entries
 * start at -1, which the board shows as "-".
 */
using UnityEngine;
using TMPro;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance;
    public TextMeshProUGUI[] holeStrokesText;
    /// <summary>
    /// This array is sized like holeStrokesText, and its last index is reserved for the total
    /// rather than a hole.
    /// </summary>
    private int[] strokes;
    [SerializeField]
    private GameObject scoreboard;

    public int totalStrokes;

    void Awake()
    {
        totalStrokes = 0;
        
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);  // Optional: Preserve the ScoreManager across scenes
            DontDestroyOnLoad(scoreboard);
        }
        else
        {
            Destroy(gameObject);
        }
        strokes = new int[holeStrokesText.Length]; // Initialize the strokes array
        for (int i = 0; i < strokes.Length; i++)
        {
            strokes[i] = -1; // Initialize with -1 to indicate no strokes recorded yet
        }
        // This call repeats the reset done just above and also draws the empty board.
        InitialiseScoreboard();
    }

    public void InitialiseScoreboard() {
        totalStrokes = 0;
        strokes = new int[holeStrokesText.Length];
        for (int i = 0; i < strokes.Length; i++)
        {
            strokes[i] = -1; // Initialize with -1 to indicate no strokes recorded yet
        }
        UpdateScoreboardUI();
    }
    
    public void UpdateStrokes(int holeNumber, int strokesTaken)
    {
        // Holes are numbered from 1. With 10 text slots, holes 1 to 9 map to indices 0 to 8, slot
        // 9 stays the total, and any other hole number is ignored.
        if (holeNumber >= 1 && holeNumber <= strokes.Length-1)
        {
            strokes[holeNumber - 1] = strokesTaken;
            UpdateScoreboardUI();
        }
    }

    private void UpdateScoreboardUI()
    {
        totalStrokes = 0; // Reset the total strokes to zero

        // The total is rebuilt from scratch on every refresh, skipping -1 entries, so a hole can
        // be rewritten without double counting.
        for (int i = 0; i < strokes.Length-1; i++)
        {
            if (strokes[i] == -1)
            {
                holeStrokesText[i].text = "-"; // No strokes recorded for this hole
            }
            else
            {
                holeStrokesText[i].text = strokes[i].ToString();
                totalStrokes += strokes[i]; // Add strokes to the total
            }
        }

        // Update the text for the total strokes
        holeStrokesText[strokes.Length - 1].text = totalStrokes.ToString();
    }

    public void ToggleScoreboard(bool show)
    {
        scoreboard.SetActive(show);
    }

    public int GetTotalStrokes()
    {
        return totalStrokes;
    }

    /// <summary>
    /// Writes five fixed entries as Name1 to Name5 and Score1 to Score5 in PlayerPrefs, overwriting
    /// whatever was there.
    /// </summary>
    public void InitializeLeaderboard()
    {
        // Define initial leaderboard values
        string[] initialNames = {"ABC", "DEF", "GHI", "JKL", "MNO"};
        int[] initialScores = {-5, -3, -2, 0, 1};

        for (int i = 0; i < 5; i++)
        {
            PlayerPrefs.SetString("Name" + (i + 1), initialNames[i]);
            PlayerPrefs.SetInt("Score" + (i + 1), initialScores[i]);
        }

        PlayerPrefs.Save(); // Save the PlayerPrefs to make sure they are persisted
    }
    
}
