/*
 * Raises the flag by raiseHeight while the player is within thresholdDistance of it, and lowers it
 * back otherwise. It moves at a constant speed toward one of two positions fixed at Start.
 */
using UnityEngine;

public class FlagFloats : MonoBehaviour
{
    public Transform flag; // Reference to the flag's transform
    public Transform player;
    public float raiseHeight = 1.2f; // Height to which the flag should be raised
    public float raiseSpeed = 3f; // Speed at which the flag should be raised
    public float thresholdDistance = 2.5f; // Distance from the flag when it should start raising

    private Vector3 originalPosition; // Original position of the flag
    private Vector3 raisedPosition; // Position of the raised flag
    private bool shouldRaise;

    private void Start()
    {
        originalPosition = flag.position; // Store the original position of the flag
        // Both targets are captured once, so the flag moves only between these two points. With
        // height 1.2 at speed 3, a full raise takes 0.4 seconds.
        raisedPosition = new Vector3(flag.position.x, flag.position.y + raiseHeight, flag.position.z); // Calculate the raised position

    }

    private void Update()
    {
        // Check if the player is within the threshold distance
        float distance = Vector3.Distance(player.position, originalPosition);
        // The distance is measured to the flag's lowered position, so raising the flag does not
        // move it out of range.
        shouldRaise = (distance < thresholdDistance);

        // Set the target position based on whether the flag should be raised
        Vector3 targetPosition = shouldRaise ? raisedPosition : originalPosition;

        // Move the flag towards the target position
        flag.position = Vector3.MoveTowards(flag.position, targetPosition, raiseSpeed * Time.deltaTime);
    }
}
