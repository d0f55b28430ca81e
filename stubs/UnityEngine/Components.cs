// Stand-in for the Unity engine: rendering, animation, light and audio kept as plain state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Pitch has no effect on timing here: isPlaying stays true for clip.length seconds of game
        /// time whatever pitch is. In Unity, pitch scales playback speed, so a pitch of 2 ends a
        /// clip in half its length.
        /// </summary>
        public float volume = 1f, pitch = 1f;
        double playedAt = double.NaN;
        public void Play() => playedAt = Engine.time;
        /// <summary>True until the clip's length of game time has passed since Play.</summary>
        public bool isPlaying => clip != null && Engine.time - playedAt < clip.length;
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];
        public Color Evaluate(float t)
        {
            if (colorKeys.Length == 0) return Color.white;
            if (t <= colorKeys[0].time) return colorKeys[0].color;
            for (int i = 1; i < colorKeys.Length; i++)
                if (t <= colorKeys[i].time)
                {
                    var (a, b) = (colorKeys[i - 1], colorKeys[i]);
                    return Color.Lerp(a.color, b.color, (t - a.time) / (b.time - a.time));
                }
            return colorKeys[colorKeys.Length - 1].color;
        }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }
}
