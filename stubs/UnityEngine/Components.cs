// Stand-in for the Unity engine's built-in components (UnityEngine): no rendering, no physics beyond
// circle overlap, sound only printed; with the members the games call.
using System;
using System.Linq;

namespace UnityEngine
{
	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	public class Collider2D : Behaviour
	{
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class Animator : Behaviour
	{
		public void Play(string stateName, int layer)
		{
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		// A fixed orthographic mapping: the host's screen is measured in world units around the origin.
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}

	public sealed class AudioClip : Object
	{
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; }
	}

	// Plays for its clip's length, or for ever when it loops; what would be heard is printed.
	public class AudioSource : Behaviour
	{
		private float startTime = float.NegativeInfinity;

		public AudioClip clip;
		public bool loop;
		public float volume = 1;

		public bool isPlaying => !destroyed && (loop ? startTime <= Time.time : Time.time < startTime + clip.length);

		public void Play()
		{
			startTime = Time.time;
			Console.WriteLine($"(sound) {clip.name}");
		}
	}

	public class ParticleSystem : Component
	{
		private float startTime = float.NegativeInfinity;

		public float duration = 1;

		public void Play() => startTime = Time.time;

		public bool IsAlive() => Time.time < startTime + duration;
	}
}

namespace UnityEngine.UI
{
	// Unity's UI: imported by the JogoProssiga games, nothing of it used.
	internal static class Imported
	{
	}
}
