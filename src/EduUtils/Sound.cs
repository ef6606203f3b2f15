using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// Plays the game's clips through the engine's AudioSource, one source a sound played.
    /// </summary>
    public class SoundManager
    {
        static SoundManager instance;

        GameObject holder;
        readonly List<AudibleSound> sounds = new List<AudibleSound>();

        /// <summary>
        /// Stops every sound and drops the manager, so the next getInstance starts empty.
        /// </summary>
        public static void reset()
        {
            if (instance != null)
            {
                instance.StopAll();
            }
            instance = null;
        }

        public static SoundManager getInstance()
        {
            if (instance == null)
            {
                instance = new SoundManager();
            }
            return instance;
        }

        public SoundClip addSound(AudioClip clip, string channel)
        {
            return new SoundClip(clip, channel);
        }

        public AudibleSound Play(SoundClip clip)
        {
            if (holder == null)
            {
                holder = new GameObject("SoundManager");
            }
            AudioSource source = holder.AddComponent<AudioSource>();
            source.clip = clip.clip;
            var sound = new AudibleSound(source);
            sounds.Add(sound);
            sound.Play();
            return sound;
        }

        public void StopAll()
        {
            foreach (var sound in sounds)
            {
                sound.Stop();
            }
        }
    }

    /// <summary>
    /// A clip added to the manager, with the channel it plays on ("SFX", "VOICE").
    /// </summary>
    public class SoundClip
    {
        public readonly AudioClip clip;
        public readonly string channel;

        public SoundClip(AudioClip clip, string channel)
        {
            this.clip = clip;
            this.channel = channel;
        }
    }

    /// <summary>
    /// One sound played, which can be played again or stopped.
    /// </summary>
    public class AudibleSound
    {
        readonly AudioSource source;

        public AudibleSound(AudioSource source)
        {
            this.source = source;
        }

        public bool loop
        {
            set { source.loop = value; }
        }

        public bool isPlaying
        {
            get { return source.isPlaying; }
        }

        public void Play()
        {
            source.Play();
        }

        public void Stop()
        {
            source.Stop();
        }
    }
}
