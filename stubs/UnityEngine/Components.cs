// A stand-in for the Unity engine's cameras, animators, sound and particles. There is no renderer
// and no sound device: what would be seen or heard is printed or only kept as state.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled, active camera tagged "MainCamera".</summary>
        public static Camera main => Engine.Active<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
    }

    public class Animator : Behaviour
    {
        /// <summary>There is no animation to play.</summary>
        public void Play(string stateName) { }
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        bool playing, paused;
        public AudioClip clip;
        public bool isPlaying => playing && !paused;

        public void Play() { playing = true; paused = false; }
        public void Pause() => paused = playing;
        public void UnPause() => paused = false;
        public void Stop() { playing = false; paused = false; }

        /// <summary>There is no sound device: the clip's name is printed.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) => Debug.Log("Sound: " + clip.name);
    }

    public class ParticleEmitter : Component
    {
        /// <summary>There is no renderer: nothing is emitted.</summary>
        public void Emit() { }
    }
}
