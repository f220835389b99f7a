/*
 * Copies the ball's position onto this object every frame.
 */
using UnityEngine;

public class FollowBallPosition : MonoBehaviour
{
    public Transform ball;

    void Update()
    {
        transform.position = ball.position;
    }
}
