/*
 * On scene start, returns the persistent MusicManager to track 1 if track 2 is playing.
 */
using UnityEngine;

public class ResetMusic : MonoBehaviour
{
    private void Start()
    {
        MusicManager.Instance.SwitchToTrack1();
    }
}
