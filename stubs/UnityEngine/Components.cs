/*
 * Stand-in for the Unity engine's assets and built-in components: they keep their state and print
 * what they play; no sound, animation or physics runs.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Sprite : Object
	{
		public Rect rect;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool playing;

		public void Play()
		{
			playing = true;
			Debug.Log($"♪ play {clip?.name}{(loop ? " loop" : "")} {volume}");
		}

		public void Stop()
		{
			if (playing) Debug.Log("♪ stop " + clip?.name);
			playing = false;
		}

		public void PlayOneShot(AudioClip shot, float volumeScale) => Debug.Log($"♪ one shot {shot?.name} {volumeScale}");
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		string state;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.GetValueOrDefault(name);
		/// <summary>
		/// Layer and normalizedTime are ignored, unlike Unity.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
		protected override string State() => $"Animator speed={speed} state={state}" + string.Concat(bools.Select(b => $" {b.Key}={b.Value}"));
	}

	public enum ForceMode2D { Force }

	public class Rigidbody2D : Component
	{
		public float gravityScale = 1;
		public float mass = 1;
		public bool simulated = true;
		public Vector2 force;

		/// <summary>
		/// The mode is ignored and forces add up without ever clearing, unlike Unity, where a force
		/// acts for one physics step.
		/// </summary>
		public void AddForce(Vector2 f, ForceMode2D mode) => force = force + f;
		public override string ToString() => $"Rigidbody2D gravity={gravityScale} mass={mass} simulated={simulated} force={force}";
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D { }

	public class Collision2D
	{
		public GameObject gameObject { get; }
		public Collision2D(GameObject other) { gameObject = other; }
	}
}
