// Stand-in for Unity's sound, animation, particle and camera components: plain holders of what
// the scripts set, for the host to show.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class Animator : Component
    {
        Dictionary<string, float> values;
        Dictionary<string, float> Values => values ??= new Dictionary<string, float>();
        public void SetBool(string name, bool value) => Values[name] = value ? 1 : 0;
        public void SetFloat(string name, float value) => Values[name] = value;
        public bool GetBool(string name) => GetFloat(name) != 0;
        public float GetFloat(string name) => Values.TryGetValue(name, out var value) ? value : 0;
    }

    public class ParticleSystem : Component
    {
        bool emitting;
        public EmissionModule emission => new EmissionModule { system = this };

        /// <summary>Writes through to its system, as Unity's module does.</summary>
        public struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled
            {
                get => system.emitting;
                set => system.emitting = value;
            }
        }
    }

    public class Camera : Component { }
}
