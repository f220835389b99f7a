/*
 * Keeps one music manager alive across scenes and switches between two audio sources.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public AudioSource track1;
    public AudioSource track2;

    public float track1SegmentLength = 8.5315f;
    public static MusicManager Instance { get; private set; }
    
    [SerializeField] private GameObject audioManager;
    
    /// <summary>
    /// The first instance becomes Instance and keeps audioManager alive across scene loads. Later
    /// copies destroy their own object.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(audioManager);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void Start()
    {
        track1.Play();
        track2.Stop();
    }

    public void SwitchToTrack2()
    {
        float currentTime = track1.time;
        // Track 2 starts at the same offset within an 8.5315-second segment; for example, track 1
        // at 20 s gives 20 % 8.5315 ≈ 2.94 s.
        float currentSegmentOffset = currentTime % track1SegmentLength;
        track2.time = currentSegmentOffset;
        track1.Stop();
        track2.Play();
    }

    public void SwitchToTrack1()
    {
        // Does nothing unless track 2 is playing, so calling it while track 1 already plays leaves
        // track 1 untouched.
        if (track2.isPlaying)
        {
            track2.Stop();
            track1.Play();
        }
    }
}
