/*
 * Stand-in for Unity's audio mixer (namespace UnityEngine.Audio): a mixer keeps the values of its
 * exposed parameters; nothing is heard.
 */
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer;
    }
}
