/*
 * Catches the golf ball when a collider enters this trigger. It switches the ball's Rigidbody to
 * kinematic, glides the ball at 10 units per second to this object's position, and restores
 * physics once the ball is within 0.01 of that point. The trigger's own collider is disabled on
 * first entry, so the capture happens only once.
 */
using UnityEngine;

public class SteadyBall : MonoBehaviour
{
    [SerializeField]
    private GameObject player;
    private Rigidbody golfBallRb;

    private Vector3 targetPosition;

    private void Start()
    {
        if (player != null) {
            golfBallRb = player.GetComponent<Rigidbody>();
        }
    }

    private void Update()
    {
        // The move runs only while the body is kinematic, which OnTriggerEnter sets and arrival
        // clears. FrictionScript also skips kinematic bodies.
        if (player != null && golfBallRb.isKinematic)
        {
            // Move the player towards the targetPosition
            float followSpeed = 10f * Time.deltaTime;
            player.transform.position = Vector3.MoveTowards(player.transform.position, targetPosition, followSpeed);

            // Check if the player has reached the target position
            if (Vector3.Distance(player.transform.position, targetPosition) < 0.01f)
            {
                // Re-enable the player's Rigidbody when it reaches the target position
                golfBallRb.isKinematic = false;
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Switching to kinematic first stops physics from fighting the scripted glide to the
        // target.
        golfBallRb.isKinematic = true;
        targetPosition = transform.position;
        GetComponent<Collider>().enabled = false;
        
    }
}
