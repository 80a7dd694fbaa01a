/*
 * The constructor adds two AudioSources to the host, and only the music one loops. PlayAudio picks
 * the set from the id and checks the record's matching switch on every call. It then loads the
 * clip by the id's name and hands it to that source. Stop, mute and unpause act on a whole source
 * at once.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK.Audio
{
    /// <summary>
    /// Plays the game's sounds through one AudioSource per set: music loops one clip, short sounds
    /// play over each other. Clips are Resources/Audio/<AudioId>. The record's switches gate play.
    /// </summary>
    public class AudioManager
    {
        public enum AudioSetType
        {
            Music,
            Short,
        }

        private readonly Dictionary<AudioSetType, AudioSource> _sources = new Dictionary<AudioSetType, AudioSource>();
        private readonly GameRecord _record;
        private AudioId _musicId;

        public AudioManager(GameObject host, GameRecord record)
        {
            _record = record;
            foreach (AudioSetType type in new[] { AudioSetType.Music, AudioSetType.Short })
            {
                AudioSource source = host.AddComponent<AudioSource>();
                source.loop = type == AudioSetType.Music;
                _sources[type] = source;
            }
        }

        // Ids below Button (200000) are music; the rest are short sounds.
        public static AudioSetType GetSetType(AudioId id)
        {
            return id < AudioId.Button ? AudioSetType.Music : AudioSetType.Short;
        }

        public void PlayAudio(AudioId id)
        {
            AudioSetType type = GetSetType(id);
            // A switch only blocks new plays. Turning it off does not stop a sound that is already
            // playing.
            if (type == AudioSetType.Music ? !_record.System.IsMusicOn : !_record.System.IsSoundEffectOn)
            {
                return;
            }
            AudioSource source = _sources[type];
            AudioClip clip = Resources.Load<AudioClip>("Audio/" + id);
            if (type == AudioSetType.Short)
            {
                source.PlayOneShot(clip);
            }
            else if (_musicId != id || !source.isPlaying)
            {
                _musicId = id;
                source.clip = clip;
                source.Play();
            }
        }

        public void StopAudio(AudioId id)
        {
            // This stops only the music set, and only when id is the current music. Short-sound
            // ids do nothing here.
            if (GetSetType(id) == AudioSetType.Music && _musicId == id)
            {
                _sources[AudioSetType.Music].Stop();
            }
        }

        public void StopAudio(AudioSetType type)
        {
            _sources[type].Stop();
        }

        public void SetMute(AudioSetType type, bool mute)
        {
            _sources[type].mute = mute;
        }

        public void UnPauseAudio(AudioSetType type)
        {
            _sources[type].UnPause();
        }
    }
}
