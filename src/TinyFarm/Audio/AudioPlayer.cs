/*
 * Plays background music and short sound effects. Whether sound is on comes from
 * PlayerManager.GetMusicState when a PlayerManager is injected, and otherwise from a flag that
 * Init reads from PlayerPrefs; both music and effects check it. Effects go to the first idle of
 * three AudioSources, and harvest chains two clips on one source with a coroutine.
 */
using System.Collections;
using TinyFarm.Audio;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using strange.extensions.mediation.impl;

namespace TinyFarm.Audio
{
    public class AudioPlayer : View
    {
        [Inject] public PlayerManager playerManager { get; set; }

        public AudioSource BGMSource;
        public AudioSource EffectSource1;
        public AudioSource EffectSouce2;
        public AudioSource EffectSouce3;

        public AudioClip BGMClip;
        public AudioClip ButtonClip;
        public AudioClip GetRewardClip;
        public AudioClip PlantClip;

        /// <summary>
        /// Fallback sound switch, used only while playerManager is null; defaults to on.
        /// </summary>
        private bool musicState = true;

        public void Init()
        {
            if (PlayerPrefs.HasKey(PlayerManager.AudioLocalCache))
            {
                // A stored 1 means on and any other stored value means off; with no stored key,
                // sound stays on.
                musicState = PlayerPrefs.GetInt(PlayerManager.AudioLocalCache) == 1 ? true : false;
            }
            else
            {
                musicState = true;
            }

            PlayBGM();
        }

        /// <summary>
        /// Sets music volume to full or silent without stopping playback, unlike StopBGM.
        /// </summary>
        public void SetBgmvolume(bool audioState)
        {
            if (audioState)
                BGMSource.volume = 1;
            else
                BGMSource.volume = 0;
        }

        public void PlayBGM()
        {
            if (playerManager != null)
            {
                if (!playerManager.GetMusicState()) return;

                // A clip that is already playing is left alone, so repeated calls do not restart
                // the music.
                if (!BGMSource.isPlaying)
                {
                    BGMSource.clip = BGMClip;
                    BGMSource.Play();
                }
            }
            else
            {
                if (!musicState) return;
                if (!BGMSource.isPlaying)
                {
                    BGMSource.clip = BGMClip;
                    BGMSource.Play();
                }
            }
        }

        public void StopBGM()
        {
            BGMSource.Stop();
        }

        public void PlayButtonAudio()
        {
            PlaySound(ButtonClip);
        }

        public void PlayGetReward()
        {
            PlaySound(GetRewardClip);
        }

        public void PlayPlant()
        {
            PlaySound(PlantClip);
        }
    
        public void PlayHarvest()
        {
            // 点击收获声音，获得收获物声音  需要排队播放，此处并不保险
            AudioSource source = PlaySound(PlantClip);
            // PlaySound returns null when sound is off or all three channels are busy, and in that
            // case the reward clip is skipped too.
            if (source != null)
            {
                StartCoroutine(PlayQueueSound(source, PlantClip, GetRewardClip));
            }
        }

        /// <summary>
        /// Waits for the length of the first clip, e.g. 1.5 s for a 1.5 s plant clip, then plays
        /// the next clip on the same source without checking the sound state again.
        /// </summary>
        IEnumerator PlayQueueSound(AudioSource source, AudioClip firstClip, AudioClip nextClip)
        {
            yield return new WaitForSeconds(firstClip.length);
            source.PlayOneShot(nextClip);
        }
    
        private bool GetAudioState()
        {
            if (playerManager != null)
            {
                return playerManager.GetMusicState();
            }
            else
            {
                return musicState;
            }
        }

        /// <summary>
        /// Tries EffectSource1, then EffectSouce2, then EffectSouce3 and uses the first one that is
        /// not playing, returning it so callers can queue a follow-up clip.
        /// </summary>
        private AudioSource PlaySound(AudioClip clip)
        {
            if (!GetAudioState()) return null;

            if (!EffectSource1.isPlaying)
            {
                EffectSource1.PlayOneShot(clip);
                return EffectSource1;
            }

            if (!EffectSouce2.isPlaying)
            {
                EffectSouce2.PlayOneShot(clip);
                return EffectSouce2;
            }

            if (!EffectSouce3.isPlaying)
            {
                EffectSouce3.PlayOneShot(clip);
                return EffectSouce3;
            }
            
            Debug.LogWarning("三个音效通道已全被占用");
            return null;
        }
    }
}
