/*
 * Zooms the free-look camera with the mouse wheel. Each frame, every orbit's radius moves by the wheel
 * times zoomSpeed, turning the wheel forward brings the camera in, and the radii stay between
 * minRadius and maxRadius. The field of view is left to FreeLookMouseControl.
 */
using UnityEngine;
using Cinemachine;

public class Player_Camera_Zoom_Control : MonoBehaviour
{
    public CinemachineFreeLook freeLook;
    public float zoomSpeed = 10f;
    public float minRadius = 1f;
    public float maxRadius = 10f;

    void Update()
    {
        float zoom = Input.GetAxis("Mouse ScrollWheel") * zoomSpeed;

        for (int i = 0; i < freeLook.m_Orbits.Length; i++)
        {
            freeLook.m_Orbits[i].m_Radius = Mathf.Clamp(freeLook.m_Orbits[i].m_Radius - zoom, minRadius, maxRadius);
        }
    }
}
