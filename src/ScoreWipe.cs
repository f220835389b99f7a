/*
 * On scene start, resets the persistent ScoreManager's strokes, which would otherwise carry over
 * between scene loads.
 */
using UnityEngine;
public class ScoreWipe : MonoBehaviour
{
    private void Start()
    {
        ScoreManager.instance.InitialiseScoreboard();
    }
}
