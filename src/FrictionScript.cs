/*
 * Slows a nearly stopped ball by subtracting a fixed amount from its speed each frame. It applies
 * only while the speed is under the threshold, the body is non-kinematic, and the motion is within
 * one degree of horizontal. HolePull switches this component off while pulling the ball into a
 * hole.
 */
using UnityEngine;

public class FrictionScript : MonoBehaviour
{
    [SerializeField]
    private float threshold = 1.5f; // Threshold velocity below which friction becomes significant
    [SerializeField]
    private float brakingPower = 0.005f; // The base friction force applied to the ball
    private float slopeThreshold = 1f;
    private Rigidbody rb;

    private void Start()
    {
        rb = transform.parent.GetComponent<Rigidbody>();
    }

    private void Update()
    {
        // The angle between up and the velocity, minus 90, is 0 for horizontal motion, so climbing
        // or falling motion is exempt.
        float slopeAngle = Vector3.Angle(Vector3.up, rb.velocity) - 90f;
        if (rb.velocity.magnitude < threshold && rb.isKinematic == false && Mathf.Abs(slopeAngle) < slopeThreshold)
        {
            // Below one braking step the ball is stopped outright rather than reversed. For
            // example, a speed of 0.003 becomes zero.
            if(rb.velocity.magnitude < brakingPower)
            {
                rb.velocity = Vector3.zero;
                return;
            }
            
            // Direction is kept and the magnitude drops by brakingPower per frame. For example, a
            // speed of 1.0 becomes 0.995.
            rb.velocity = rb.velocity.normalized * (rb.velocity.magnitude - brakingPower);
        }
    }
    
}
