/*
 * Fills the leaderboard scene's name and score labels from the online leaderboard. It first
 * initializes Unity Services and signs in anonymously, retrying once after clearing the session
 * token if the access token is missing. The label arrays are filled in result order.
 */
using TMPro;
using Unity.Services.Core;
using Unity.Services.Leaderboards;
using Unity.Services.Authentication;
using UnityEngine;

public class UpdateLeaderboardUI : MonoBehaviour
{
    public TextMeshProUGUI[] nameTexts;   // Array to hold references to name TextMeshProUGUI components
    public TextMeshProUGUI[] scoreTexts;  // Array to hold references to score TextMeshProUGUI components
    const string leaderboardId = "crazy-golf-leaderboard";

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
        // The fetch starts only after sign-in finishes, because Awake awaits it first.
        Fetch();
    }

    private async void Fetch()
    {
        try
        {
            var scoresResponse = await LeaderboardsService.Instance.GetScoresAsync(leaderboardId);

            for (int i = 0; i < scoresResponse.Results.Count; i++)
            {
                // Results beyond the shorter of the two label arrays are skipped.
                if (i < nameTexts.Length && i < scoreTexts.Length)
                {
                    // The shown name is cut before the last '#', dropping the suffix the service
                    // appends to player names.
                    nameTexts[i].text = scoresResponse.Results[i].PlayerName.Substring(0, scoresResponse.Results[i].PlayerName.LastIndexOf('#'));
                    // Scores use the same signed format as the end screen, so 4 shows as "+4" and
                    // 0 as "0".
                    scoreTexts[i].text = scoresResponse.Results[i].Score.ToString("+#;-#;0");
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError("Failed to retrieve scores: " + ex.Message);
        }
    }
    
}
