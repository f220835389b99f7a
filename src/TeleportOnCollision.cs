/*
 * When the player ball hits this object, the view moves from the bowling camera to a placement
 * camera. Two seconds later the ball is moved to the spawn object's position, and after one more
 * second the normal camera and gameplay scripts are restored. The restore picks the free-look or
 * static camera by CameraSwitcher.isStaticCameraActive and turns putting on only in free-look
 * mode.
 */
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

public class TeleportOnCollision : MonoBehaviour
{
    [SerializeField]
    private GameObject spawnObject;

    [SerializeField]
    private GameObject player;

    [SerializeField]
    private CinemachineVirtualCamera placeCam;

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

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject == player)
        {
            bowlingCam.gameObject.SetActive(false);
            // Priority 10 lets the placement camera take over while it is the active camera.
            placeCam.Priority = 10;
            placeCam.gameObject.SetActive(true);
            StartCoroutine(WaitAndDropBall());
        }
    }

    private IEnumerator WaitAndDropBall()
    {
        yield return new WaitForSeconds(2f);
        
        // Only the position is set here, so any velocity the ball carried is kept.
        player.transform.position = spawnObject.transform.position; 

        yield return new WaitForSeconds(1f);

        freeLookCamera.gameObject.SetActive(!cameraSwitcher.isStaticCameraActive);
        staticCamera.gameObject.SetActive(cameraSwitcher.isStaticCameraActive);
        placeCam.gameObject.SetActive(false);
        cameraSwitcher.enabled = true;
        frictionScript.enabled = true;
        puttScript.enabled = !cameraSwitcher.isStaticCameraActive;
    }
}
