// Stand-in for the Unity engine: clips, sources that print what the speakers play, renderers and materials.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        private int startSample;
        private float playStart = -1;

        /// <summary>
        /// The play position, rising at 44100 a second while playing.
        /// </summary>
        public int timeSamples
        {
            get => playStart < 0 ? startSample : startSample + (int)((Time.time - playStart) * 44100);
            set
            {
                startSample = value;
                if (playStart >= 0) playStart = Time.time;
            }
        }

        public void Play()
        {
            playStart = Time.time;
            Speak(clip);
        }

        public void PlayOneShot(AudioClip clip) => Speak(clip);

        private void Speak(AudioClip sound) => Console.WriteLine($"{Time.time:0.00} sound {sound?.name} from {gameObject.name}");
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
    }
}

namespace UnityEngine.Rendering
{
    // Empty: the scripts only name this namespace.
    public static class Placeholder
    {
    }
}
