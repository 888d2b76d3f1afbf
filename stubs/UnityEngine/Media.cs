// Stand-in for the Unity engine's sound, animation, particles and cameras. They keep state only:
// nothing is heard or seen. An AudioSource plays from Play until Stop.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public float volume = 1;
        public float pan;
        public AudioClip clip;
        public bool loop, mute, ignoreListenerVolume;
        bool playing;
        /// <summary>The last clip played as a one-shot.</summary>
        public AudioClip oneShot;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { oneShot = clip; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public sealed class Animation : Behaviour
    {
        public bool isPlaying;
        public bool Play() { isPlaying = true; return true; }
    }

    public sealed class ParticleSystem : Component
    {
        public struct CollisionEvent
        {
            public Vector3 intersection;
            public Vector3 velocity;
        }

        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>No particles are simulated, so no particle ever reports a collision.</summary>
        public int safeCollisionEventSize { get { return 0; } }
        public int GetCollisionEvents(GameObject other, CollisionEvent[] into) { return 0; }
    }

    public sealed class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                return go == null ? null : go.camera;
            }
        }
    }
}
