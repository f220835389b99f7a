/*
 * Handles putting with the left mouse button. Pressing starts charging and records the ball's
 * position for OOBScript. Holding builds power over chargeTime and fills the power bar. Releasing
 * applies an impulse along the camera's horizontal forward direction and counts a stroke. Holding
 * at full power for another two seconds cancels the shot. DirectionIndicator and CameraSwitcher
 * enable and disable this component, and OnEnable clears any charge in progress.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using TMPro;
using UnityEngine.UI;

public class PuttScript : MonoBehaviour
{
    public float maxPower = 60f;
    public float chargeTime = 2f;
    private Rigidbody rb;
    private float power = 0f;
    private bool isCharging = false;
    public int shotCount = 0;
    public Image powerBarGradient;
    public TextMeshProUGUI shotText;
    private float cancelTimer=0f;
    private const float cancelHoldTimer = 2f;

    private OOBScript oOBScript;

    public void Start()
    {
        // The Rigidbody lives on the parent object. Continuous dynamic collision detection helps
        // keep a fast putt from passing through thin colliders.
        rb = transform.parent.GetComponent<Rigidbody>();
        rb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        oOBScript = GetComponent<OOBScript>();

        power = 0f;
        isCharging = false;
        shotCount = 0;
        powerBarGradient.fillAmount=0f;
    }

    public void Update()
    {
        

        if (Input.GetMouseButtonDown(0) && rb.velocity.magnitude <= 0.001f)
        {
            isCharging = true;
            // The respawn position is recorded at the start of charging, while the ball rests.
            oOBScript.StartCharging(transform.position); // Get the current position of the ball when the player starts charging
        }

        // A release counts as a shot only if power was built up. A cancelled charge leaves power
        // at 0, so releasing afterwards does nothing.
        if (Input.GetMouseButtonUp(0) && rb != null && power>0)
        {
            // The camera's forward vector is flattened to the ground plane and renormalized, so
            // camera pitch never lifts the ball or weakens the shot.
            Vector3 putDirection = Camera.main.transform.forward;
            putDirection.y = 0f;
            putDirection.Normalize();
            rb.AddForce(putDirection * power, ForceMode.Impulse);
            
            power = 0f;
            cancelTimer = 0f;
            isCharging = false;
            powerBarGradient.fillAmount = 0f;
            shotCount++;
        }

        if (isCharging)
        {
            // Power grows at maxPower / chargeTime per second. With 60 and 2, that is 30 per
            // second, so the bar fills in 2 seconds.
            power += Time.deltaTime * (maxPower / chargeTime);
            float barFillAmount = Mathf.Clamp01(power / maxPower);
            powerBarGradient.fillAmount=barFillAmount;

            // Once power passes the cap, it is clamped and cancelTimer starts counting. After 2
            // more seconds held at full power, the charge is discarded with no stroke counted.
            if (power > maxPower)
            {
                power = maxPower;
                cancelTimer += Time.deltaTime;
            
                if(cancelTimer >= cancelHoldTimer)
                {
                    isCharging = false;
                    power = 0f;
                    cancelTimer = 0f;
                    powerBarGradient.fillAmount = 0f;
                }
            }
        }

        // The stroke counter label is refreshed every frame.
        shotText.text = shotCount.ToString();
    }
    
    void OnEnable()
    {
        // When the script is enabled, allow the player to input putt again
        isCharging = false;
        power = 0f;
        cancelTimer = 0f;
        powerBarGradient.fillAmount = 0f;
    }
}
