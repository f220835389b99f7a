/*
 * Pulls a moving ball toward the hole once it comes within attractionDistance. While pulling, it
 * turns off the ball's FrictionScript, and it re-enables friction once its pull stops applying, so
 * that the bowling lane's own switch-off holds.
 */
using UnityEngine;

public class HolePull : MonoBehaviour
{
    public Transform hole; // The hole object representing the target
    public float attractionDistance = 0.5f; // The distance at which the attraction affects the ball
    public float attractionStrength = 2; // The strength of the attraction

    private Rigidbody ballRigidbody;
    private FrictionScript frictionScript;
    private bool pulling;
    
    void Start()
    {
        frictionScript = GetComponentInChildren<FrictionScript>();
        ballRigidbody = GetComponent<Rigidbody>();
    }
    
    void FixedUpdate()
    {
        float distance = Vector3.Distance(transform.position, hole.position);

        // The 0.08 lower bound keeps the pull from acting at the centre, where dividing by the
        // distance would blow up.
        if (distance < attractionDistance && distance > 0.08)
        {
            if(ballRigidbody.velocity.magnitude > 0.02)
            {
                frictionScript.enabled = false;
                pulling = true;
                Vector3 attractionDirection = (hole.position - transform.position).normalized;
                // The acceleration grows as the ball nears the hole. With strength 2, it is 4 at
                // distance 0.5 and 8 at distance 0.25.
                ballRigidbody.AddForce(attractionDirection * attractionStrength / distance,ForceMode.Acceleration); // Divide the attraction strength by the distance
                return;
            }
        }

        if (pulling)
        {
            frictionScript.enabled = true;
            pulling = false;
        }
    }
}
