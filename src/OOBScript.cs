/*
 * Returns the ball to its last shot position after it falls out of bounds. PuttScript calls
 * StartCharging when a putt begins, which records the position and arms the check. Once the ball
 * drops below y = -30, a message fades in, holds, and fades out, and only then is the ball moved
 * back.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class OOBScript : MonoBehaviour
{
    public Rigidbody rb;
    public TextMeshProUGUI oobText; // Assign this in the inspector or find it at runtime
    private Vector3 lastShotPosition;
    private bool isBallInMotion = false;

    // This method needs to be called by PuttScript when the ball is put
    public void StartCharging(Vector3 position)
    {
        lastShotPosition = position; // Store the last shot position
        isBallInMotion = true; // Ball is in motion after being put
    }

    private void Update()
    {
        // Check if the ball is in motion and if it's located out of bounds based on y-position
        if (isBallInMotion && transform.position.y < -30)
        {
            // Clearing the flag right after starting the coroutine ensures only one fade and
            // respawn runs per fall.
            StartCoroutine(FadeInText(oobText)); // Pass the found TMP object to the coroutine
            isBallInMotion = false;
        }
    }

    IEnumerator FadeInText(TextMeshProUGUI text)
    {
        // Reset text color to be fully transparent and set the message
        text.text = "Out of Bounds!";
        text.color = new Color(text.color.r, text.color.g, text.color.b, 0);

        // Fade in
        while (text.color.a < 1.0f)
        {
            // Alpha rises by deltaTime / 0.25 per frame, so each fade takes about a quarter
            // second. The full message lasts about 1.5 seconds.
            text.color = new Color(text.color.r, text.color.g, text.color.b, text.color.a + (Time.deltaTime / 0.25f));
            yield return null;
        }

        // Wait for a moment
        yield return new WaitForSeconds(1f);

        // Fade out
        while (text.color.a > 0.0f)
        {
            text.color = new Color(text.color.r, text.color.g, text.color.b, text.color.a - (Time.deltaTime / 0.25f));
            yield return null;
        }

        RespawnBall(); // Respawn the ball to the last shot position after the text has faded out
    }

    /// <summary>
    /// Both velocities are zeroed before moving the ball, so it reappears at rest.
    /// </summary>
    void RespawnBall()
    {
        rb.velocity = Vector3.zero; // Stop the ball
        rb.angularVelocity = Vector3.zero;
        rb.transform.position = lastShotPosition; // Reset ball position to the last shot position
    }
}
