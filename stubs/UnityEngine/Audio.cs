// Stand-in for the Unity engine: an empty placeholder, so that `using UnityEngine.Audio` resolves.
namespace UnityEngine.Audio
{
    public class AudioMixer { }
}
