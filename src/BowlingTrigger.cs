/*
 * While a collider is inside this trigger, the normal cameras are swapped for the bowling camera,
 * and camera switching, friction and putting are disabled. On exit they are restored. The restore
 * reads CameraSwitcher.isStaticCameraActive, so the free-look or static camera returns to match
 * the mode in use, and putting is re-enabled only in free-look mode.
 */
using Cinemachine;
using UnityEngine;

public class BowlingTrigger : MonoBehaviour
{
    [SerializeField]
    private GameObject player;
    [SerializeField]
    private CinemachineVirtualCamera bowlingCam;
    [SerializeField]
    private CinemachineFreeLook freeLookCamera;
    [SerializeField]
    private CinemachineVirtualCamera staticCamera;
    [SerializeField]
    private CameraSwitcher cameraSwitcher;
    [SerializeField]
    private FrictionScript frictionScript;
    [SerializeField]
    private PuttScript puttScript;

    private void OnTriggerEnter(Collider other)
    {
        freeLookCamera.gameObject.SetActive(false);
        staticCamera.gameObject.SetActive(false);
        // Priority 50 lets this camera outrank the others when Cinemachine picks the live camera.
        // Exit drops it back to 1.
        bowlingCam.Priority = 50;
        bowlingCam.gameObject.SetActive(true);
        cameraSwitcher.enabled = false;
        frictionScript.enabled = false;
        puttScript.enabled = false;
    }
    private void OnTriggerExit(Collider other)
    {
        freeLookCamera.gameObject.SetActive(!cameraSwitcher.isStaticCameraActive);
        staticCamera.gameObject.SetActive(cameraSwitcher.isStaticCameraActive);
        bowlingCam.Priority = 1;
        bowlingCam.gameObject.SetActive(false);
        cameraSwitcher.enabled = true;
        frictionScript.enabled = true;
        puttScript.enabled = !cameraSwitcher.isStaticCameraActive;

    }
}
