// Stand-in of the engine's sound, animation, particles, text and drawing: nothing is heard or
// drawn; each sound that starts prints a line, and GUI labels are kept for the start to print.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop, playOnAwake = true, isPlaying;

		void Start()
		{
			if (playOnAwake && !isPlaying) Play();
		}

		public void Play()
		{
			if (clip) Console.WriteLine("sound " + clip.name);
			isPlaying = clip;
		}

		public void Stop() { isPlaying = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("sound " + clip.name); }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public string name;
		public bool enabled;
		public float length;
	}

	/// <summary>
	/// Keeps which of its states plays: CrossFade plays one, CrossFadeQueued the next when the
	/// playing one ends.
	/// </summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		string queued;
		double queuedAt;

		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, length = clip.length }); }

		public AnimationState this[string stateName] { get { update(); return states.Find(s => s.name == stateName); } }

		public IEnumerator GetEnumerator() { update(); return states.GetEnumerator(); }

		public void CrossFade(string animationName, float fadeLength)
		{
			queued = null;
			foreach (AnimationState s in states) s.enabled = s.name == animationName;
		}

		public void CrossFadeQueued(string animationName)
		{
			AnimationState playing = states.Find(s => s.enabled);
			queued = animationName;
			queuedAt = Time.time + (playing == null ? 0 : playing.length);
		}

		void update()
		{
			if (queued != null && Time.time >= queuedAt) CrossFade(queued, 0);
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		public Vector3 localVelocity;
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Font : Object { }

	public class Renderer : Component
	{
		public Material material = new Material();

		public bool isVisible { get { return gameObject.activeInHierarchy; } }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public static class GUILayout
	{
		/// <summary>
		/// The labels of this frame's OnGUI.
		/// </summary>
		public static readonly List<string> labels = new List<string>();

		public static void BeginArea(Rect screenRect) { }
		public static void Label(string text) { labels.Add(text); }
		public static void EndArea() { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
