/*
 * Each frame, adds mouse movement to the free-look camera's orbit axes. Sensitivity and field of
 * view are reread from PlayerPrefs every frame, so saved settings apply at once.
 */
using UnityEngine;
using Cinemachine;

public class FreeLookMouseControl : MonoBehaviour
{
    public CinemachineFreeLook freeLook;
    public float mouseSensitivity = 10f;

    void Start()
    {
        Cursor.visible = false; // Hide the cursor
    }

    void Update()
    {
        // Check for updates to the mouse sensitivity
        if (PlayerPrefs.HasKey("Sensitivity"))
        {
            mouseSensitivity = PlayerPrefs.GetFloat("Sensitivity");
        }
        
        if (PlayerPrefs.HasKey("FOV"))
        {
            freeLook.m_Lens.FieldOfView = PlayerPrefs.GetFloat("FOV");
        }

        // The horizontal axis is scaled by 3.6 times the sensitivity and the vertical by 0.01
        // times it. At sensitivity 10, an input of 1 adds 36 to the X axis and removes only 0.1
        // from the Y axis.
        float rotationX = Input.GetAxis("Mouse X") * mouseSensitivity * 360 * 0.01f;
        float rotationY = Input.GetAxis("Mouse Y") * mouseSensitivity * 0.01f;

        freeLook.m_XAxis.Value += rotationX;
        freeLook.m_YAxis.Value -= rotationY;
    }
}
