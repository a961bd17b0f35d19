// Stand-in of the Unity engine's audio API for running the game's scripts without Unity. Nothing is
// heard: the source keeps its settings and counts its plays.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1;
        public float volume { get; set; } = 1;
        public bool mute { get; set; }

        /// <summary>How many times Play was called.</summary>
        public int playCount { get; private set; }

        public void Play() { playCount++; }
    }
}
