/*
 * Runs the end screen. It initializes Unity Services and signs in anonymously, shows the final
 * score relative to 30 strokes, and enables the continue button once a name is typed. On continue,
 * it sets the player name, posts the score to the online leaderboard, and loads the leaderboard
 * scene. Sign-in is async in Awake, so SubmitScore checks the sign-in state again before
 * submitting.
 */
using UnityEngine;
using TMPro;
using Unity.Services.Core;
using Unity.Services.Authentication;
using Unity.Services.Leaderboards;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndGameScript : MonoBehaviour
{
    public TextMeshProUGUI completionText;
    public TMP_InputField playerNameInput;  // Reference to the player name input field
    public Button continueButton;           // Reference to the continue button
    private int finalScore;

    /// <summary>
    /// When sign-in fails with a missing access token, the stored session token is cleared and
    /// sign-in is retried once. Any other failure is only logged.
    /// </summary>
    private async void Awake()
    {
        await UnityServices.InitializeAsync();
        if (!AuthenticationService.Instance.IsSignedIn)
        {
            try
            {
                await AuthenticationService.Instance.SignInAnonymouslyAsync();
            }
            catch (System.Exception ex)
            {
                if (ex.Message.Contains("Access token is missing"))
                {
                    AuthenticationService.Instance.ClearSessionToken();
                    await AuthenticationService.Instance.SignInAnonymouslyAsync();
                }
                else
                {
                    Debug.LogError(ex);
                }
            }
        }
    }

    private void Start()
    {
        Cursor.visible = true;
        finalScore = CalculateFinalScore();
        // The "(REP)" placeholder in the text is replaced by the signed score. For example, 34
        // strokes gives "+4", 27 gives "-3", and exactly 30 gives "0".
        completionText.text = completionText.text.Replace("(REP)", finalScore.ToString("+#;-#;0"));

        // Disable the continue button until a name is entered
        continueButton.interactable = false;

        // Add a listener for the input field value change event
        playerNameInput.onValueChanged.AddListener((a) => ValueChangeCheck());

        // Set up the continue button click event
        continueButton.onClick.AddListener(() => SubmitScore());
    }

    public void ValueChangeCheck()
    {
        // Enable the button if there is text in the input field
        continueButton.interactable = playerNameInput.text.Length >= 1;
    }

    /// <summary>
    /// The name update and score submission run in order inside one try, so a failure in either is
    /// logged and the scene change does not happen.
    /// </summary>
    private async void SubmitScore()
    {
        // Ensure player is signed in
        if (!AuthenticationService.Instance.IsSignedIn)
        {
            await AuthenticationService.Instance.SignInAnonymouslyAsync();
        }

        try
        {
            // Update the player's name
            await AuthenticationService.Instance.UpdatePlayerNameAsync(playerNameInput.text);

            // Submit the score
            await LeaderboardsService.Instance.AddPlayerScoreAsync("crazy-golf-leaderboard", finalScore);
            Debug.Log("Score and player name submitted successfully.");

            // Load into the leaderboards scene
            LoadLeaderboardScene();
        }
        catch (System.Exception ex)
        {
            Debug.LogError("Failed to submit score or update player name: " + ex.Message);
        }
    }

    private int CalculateFinalScore()
    {
        // Strokes are read from the persistent ScoreManager and offset by 30, so scores at or
        // under 30 strokes read as zero or negative.
        return ScoreManager.instance.GetTotalStrokes() - 30;
    }

    private void LoadLeaderboardScene()
    {
        SceneManager.LoadScene("Leaderboards");
    }
}
