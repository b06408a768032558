/*
 * Wraps clips into SoundClips and plays each one on a new AudioSource added to a single speaker
 * object held by a singleton made on first use; reset destroys that object and starts again.
 */
using System;
using UnityEngine;

namespace EduUtils.Sound
{
	public enum SoundCategory
	{
		BACKGROUND,
		SFX,
		VOICE
	}

	public class SoundClip
	{
		public AudioClip clip;
		public SoundCategory category;
		public float RelativeVolume = 1;
	}

	// A sound that was played, to be heard again.
	public class AudibleSound
	{
		private readonly AudioSource source;

		public AudibleSound(AudioSource source)
		{
			this.source = source;
		}

		public bool loop
		{
			get => source.loop;
			set => source.loop = value;
		}

		public bool isPlaying => source.isPlaying;

		public void Play()
		{
			source.Play();
		}
	}

	// The game's sounds, each played through an AudioSource of its own.
	public class SoundManager
	{
		private static SoundManager instance;
		private readonly GameObject speaker = new GameObject("SoundManager");

		public static void reset()
		{
			if (instance != null)
			{
				UnityEngine.Object.Destroy(instance.speaker);
			}
			instance = new SoundManager();
		}

		public static SoundManager getInstance()
		{
			return instance ??= new SoundManager();
		}

		public SoundClip addSound(AudioClip clip, SoundCategory category)
		{
			// Only makes the SoundClip; the manager keeps nothing.
			return new SoundClip { clip = clip, category = category };
		}

		public SoundClip addSound(AudioClip clip, string category)
		{
			// The string must match a SoundCategory name exactly, such as SFX, or Enum.Parse
			// throws.
			return addSound(clip, Enum.Parse<SoundCategory>(category));
		}

		public AudibleSound Play(SoundClip sound)
		{
			// Each play adds another AudioSource to the speaker, and none is removed here.
			AudioSource source = speaker.AddComponent<AudioSource>();
			source.clip = sound.clip;
			// The category plays no part in the volume; only RelativeVolume sets it.
			source.volume = sound.RelativeVolume;
			source.Play();
			return new AudibleSound(source);
		}
	}
}
