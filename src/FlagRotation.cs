/*
 * Turns the flag each frame to face the main camera, turning only about the vertical axis.
 */
using UnityEngine;

public class FlagRotation : MonoBehaviour
{
    private Camera activeCamera;

    private void Update()
    {
        // Camera.main is reread every frame, so the flag keeps facing whichever camera the
        // switcher has made active.
        activeCamera = Camera.main;
        if (activeCamera != null)
        {
            // Get the camera's position relative to the flag
            Vector3 lookAtPosition = new Vector3(activeCamera.transform.position.x, transform.position.y, activeCamera.transform.position.z);

            // Make the flag look at the camera position
            transform.LookAt(lookAtPosition);
        }
    }
}
