/*
 * Moves this object up and down between its start position and a fixed height, y 0 or y -12
 * depending on startAtBottom, taking journeyTime seconds per leg.
 */
using UnityEngine;

public class MoveWhale : MonoBehaviour
{
    [SerializeField] 
    private bool startAtBottom;
    private float startTime;
    private Vector3 startPos;
    private Vector3 endPos;
    private float journeyTime = 4;

    private void Start()
    {
        startPos = transform.position;
        if (startAtBottom)
        {
            endPos = new Vector3(transform.position.x, 0, transform.position.z);
        }
        else
        {
            endPos = new Vector3(transform.position.x, -12.0f, transform.position.z);
        }
    }

    private void Update()
    {
        // fracJourney is the progress within the current 4-second leg, and the parity of the leg
        // count picks the direction. At t=5, 5/4 = 1.25 falls in odd leg 1, so it moves from start
        // toward end at fraction 0.25. Even legs run from end to start.
        float fracJourney = (Time.time - startTime) % journeyTime / journeyTime;
        if (((Time.time - startTime) / journeyTime) % 2 < 1f)
        {
            transform.position = Vector3.Lerp(endPos, startPos, fracJourney);
        }
        else
        {
            transform.position = Vector3.Lerp(startPos, endPos, fracJourney);
        }
    }
}
