// Unity エンジンの代役 (stand-in for the Unity engine): AudioSource, AudioClip
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// 音 (代役では名前だけ)
    /// </summary>
    public partial class AudioClip : Object
    {
    }

    /// <summary>
    /// 音を鳴らす部品。鳴らした音は Played に記録し、すぐに鳴り終わる。
    /// </summary>
    public partial class AudioSource : Behaviour
    {
        /// <summary> 鳴らした音の名前 (順に) </summary>
        public static readonly List<string> Played = new List<string>();

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        /// <summary> ループの音は Stop まで鳴り続ける </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            Played.Add(clip.name);
            isPlaying = loop;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                Played.Add(clip.name);
            }
        }

        public void Stop() { isPlaying = false; }
    }
}
