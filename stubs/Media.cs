// Stands in for the Unity engine's sound, cameras, line renderers, materials and Resources loading.
// Nothing is drawn or heard: each sound that starts is printed.
using System;
using System.IO;

namespace UnityEngine
{
    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        float from;
        double startedAt;
        public bool isPlaying { get; private set; }

        // The play position, running in real time while the source plays.
        public float time
        {
            get => from + (isPlaying ? (float)(Engine.realTime - startedAt) : 0);
            set => (from, startedAt) = (value, Engine.realTime);
        }

        public void Play()
        {
            (startedAt, isPlaying) = (Engine.realTime, true);
            Console.WriteLine($"sound: {clip?.name} plays from {from:0.###} s");
        }

        public void Stop() => (isPlaying, from) = (false, 0);
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"sound: {clip?.name}");
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>() is Camera c && c.enabled ? c : null;
    }

    public class Material : Object { }

    public class LineRenderer : Component
    {
        public float startWidth, endWidth;
        public Material material;
        Vector3[] points = new Vector3[0];

        public int positionCount
        {
            get => points.Length;
            set => Array.Resize(ref points, value);
        }

        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
    }

    // Finds assets in the Resources folder shipped beside the program; the game loads only materials.
    public static class Resources
    {
        public static Object Load(string path) =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".mat")) ? new Material { name = Path.GetFileName(path) } : null;
    }
}
