// Stand-in for UnityEngine.AudioSource: a device that plays nothing; show tells what it would play.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private bool paused;
        private string lastOneShot;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1;

        public bool loop { get; set; }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            paused = false;
        }

        public void Pause()
        {
            paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying = isPlaying || paused;
            paused = false;
        }

        public void Stop()
        {
            isPlaying = false;
            paused = false;
        }

        /// <summary>
        /// Only remembers the clip's name for Describe, unlike Unity, where PlayOneShot plays the
        /// clip.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot)
        {
            lastOneShot = oneShot?.name;
        }

        internal override string Describe()
        {
            string state = isPlaying ? "playing" : paused ? "paused" : "stopped";
            return $"AudioSource {clip?.name ?? "-"} volume {volume:0.00} {state}" + (lastOneShot == null ? "" : $" last one-shot {lastOneShot}");
        }
    }
}
