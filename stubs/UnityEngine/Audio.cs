// Stand-in of the Unity engine's audio API for running the game's scripts without Unity. Nothing is
// heard: the source keeps its pitch and counts its plays.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float pitch { get; set; } = 1;

        /// <summary>How many times Play was called.</summary>
        public int playCount { get; private set; }

        public void Play() { playCount++; }
    }
}
