/*
 * Plays background music and sound effects through two AudioSources. The sources sit on one object
 * that is created on first use and kept across scenes. A sound plays only when both the saved
 * config switch is on and the temporary Mute flag is off. BGM mute applies at once through the Bgm
 * setter. SE mute is checked only when the next effect starts. ConfigSet resets both Mute flags
 * from the saved config.
 */
using UnityEngine;

/// <summary>
/// BGM と効果音を鳴らす。設定 (SaveData の BGM と SE) か Mute で止めている音は鳴らさない
/// </summary>
public static class SoundManager
{
    /// <summary>
    /// 一時的な消音 (動画広告の間など)。ConfigSet で設定の値に戻る
    /// </summary>
    public class MuteSetting
    {
        private bool bgm;

        public bool Bgm
        {
            get { return bgm; }
            set
            {
                // Setting the flag starts or stops the music at once.
                bgm = value;
                BgmUpdate();
            }
        }

        /// <summary>
        /// There is no side effect here; PlayMe reads this flag each time.
        /// </summary>
        public bool Se { get; set; }
    }

    public static MuteSetting Mute = new MuteSetting();

    private static AudioSource bgmSource;
    private static AudioSource seSource;

    /// <summary>
    /// BGM を鳴らす (同じ BGM が鳴っていればそのまま続ける)
    /// </summary>
    public static void PlayBgm(SoundName.Bgm bgm)
    {
        SourceCheck();
        // The clip's name matches the resource file name that came from the enum, so the same
        // track keeps playing without restarting.
        if (bgmSource.clip != null && bgmSource.clip.name == bgm.ToString() && bgmSource.isPlaying)
        {
            return;
        }
        bgmSource.Stop();
        // Clips load from Resources/Sound, named after the enum value.
        bgmSource.clip = Resources.Load<AudioClip>("Sound/" + bgm);
        // The new clip starts only if music is neither muted nor turned off in the config.
        BgmUpdate();
    }

    /// <summary>
    /// 効果音を鳴らす
    /// </summary>
    public static void PlaySe(SoundName.Se se)
    {
        PlayMe(se, 1f);
    }

    /// <summary>
    /// ジングルを音量 volume で鳴らす
    /// </summary>
    public static void PlayMe(SoundName.Se me, float volume)
    {
        if (Mute.Se || SaveData.ConfigSE != (int)SwitchName.On)
        {
            return;
        }
        SourceCheck();
        // PlayOneShot on the shared source lets several effects overlap.
        seSource.volume = volume;
        seSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + me));
    }

    /// <summary>
    /// 消音を設定の値に戻す
    /// </summary>
    public static void ConfigSet()
    {
        Mute.Se = SaveData.ConfigSE != (int)SwitchName.On;
        // Bgm is set through its setter, which also starts or stops the music to match.
        Mute.Bgm = SaveData.ConfigBGM != (int)SwitchName.On;
    }

    /// <summary>
    /// 消音と設定に合わせて BGM を止めるか鳴らす
    /// </summary>
    private static void BgmUpdate()
    {
        SourceCheck();
        // Either the temporary mute or the config switch stops the music. Otherwise the music is
        // started only if it is not already playing, so a track is never restarted.
        if (Mute.Bgm || SaveData.ConfigBGM != (int)SwitchName.On)
        {
            bgmSource.Stop();
        }
        else if (!bgmSource.isPlaying)
        {
            bgmSource.Play();
        }
    }

    /// <summary>
    /// 音を鳴らすオブジェクトを一度だけ作る (シーンを移っても残る)
    /// </summary>
    private static void SourceCheck()
    {
        // Both sources are created together, so checking bgmSource also covers seSource.
        if (bgmSource == null)
        {
            GameObject soundObject = new GameObject("SoundManager");
            Object.DontDestroyOnLoad(soundObject);
            bgmSource = soundObject.AddComponent<AudioSource>();
            bgmSource.loop = true;
            seSource = soundObject.AddComponent<AudioSource>();
        }
    }
}
