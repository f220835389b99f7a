/*
 * Toggles between the free-look and static virtual cameras when the "Switch Camera" input action
 * is performed. It finds both cameras by tag in Awake and disables putting while the static view
 * is active. DirectionIndicator reads the public flag so it re-enables putting only in the
 * free-look view. The action is enabled and disabled together with this component.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Cinemachine;
using System;

public class CameraSwitcher : MonoBehaviour
{
    [SerializeField]
    private InputActionAsset inputProvider;

    private InputAction switchCameraAction;
    /// <summary>
    /// The lambda is kept in a field so OnDestroy can unsubscribe the same delegate instance that
    /// Awake subscribed.
    /// </summary>
    private Action<InputAction.CallbackContext> switchCameraDelegate;

    private CinemachineFreeLook freeLookCamera;
    private CinemachineVirtualCamera staticCamera;
    
    [SerializeField]
    private PuttScript puttScript;
    
    public bool isStaticCameraActive;

    void Awake()
    {
        
        freeLookCamera = GameObject.FindWithTag("FreeLookCameraTag").GetComponent<CinemachineFreeLook>();
        staticCamera = GameObject.FindWithTag("StaticCameraTag").GetComponent<CinemachineVirtualCamera>();

        // Set up the switch camera action
        switchCameraAction = inputProvider.FindActionMap("Free Look Camera Controls").FindAction("Switch Camera");

        // Define the delegate method
        switchCameraDelegate = _ => SwitchCamera();
        switchCameraAction.performed += switchCameraDelegate;
    }

    
    void OnEnable()
    {
        inputProvider.FindAction("Switch Camera").Enable();
    }

    void OnDisable()
    {
        inputProvider.FindAction("Switch Camera").Disable();
    }
    
    void OnDestroy()
    {
        if (switchCameraAction != null)
        {
            switchCameraAction.performed -= switchCameraDelegate; // Unsubscribe the delegate
        }
    }
    
    /// <summary>
    /// Exactly one of the two cameras stays active, and PuttScript is enabled only while the
    /// free-look camera is live.
    /// </summary>
    void SwitchCamera()
    {
        isStaticCameraActive = !isStaticCameraActive;
        freeLookCamera.gameObject.SetActive(!isStaticCameraActive);
        staticCamera.gameObject.SetActive(isStaticCameraActive);
        if (puttScript != null)
        {puttScript.enabled = !isStaticCameraActive;}
    }
}
