// Stand-in for the Unity engine API that the scripts call, and for its speaker (AudioSource):
// plain objects, tags and a clock, not the engine. The example (example/) plays the engine's part.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;

		public static Object FindObjectOfType (Type type) {
			return GameObject.live.SelectMany (g => g.components).FirstOrDefault (type.IsInstanceOfType);
		}
		/// <summary>
		/// Here Destroy acts at once and only on a GameObject, so a component passed in stays.
		/// Unity removes that component, and only after the current Update loop.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject.live.Remove (obj as GameObject);
		}
		/// <summary>
		/// A component argument throws here. Unity accepts it and keeps that component's
		/// GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> live = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		public string tag;

		public GameObject (string name) {
			this.name = name;
			live.Add (this);
		}
		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}
		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}
		public static GameObject FindGameObjectWithTag (string tag) {
			return live.Find (g => g.tag == tag);
		}
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return live.FindAll (g => g.tag == tag).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}
	public class MonoBehaviour : Component { }
	public class RectTransform : Component { }

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}
	public struct Color {
		public float r, g, b, a;
	}

	public static class Screen {
		public static int width, height;
	}
	public static class Time {
		public static float deltaTime, time;
	}
	public static class Debug {
		public static void LogError (object message) {
			Console.Error.WriteLine ("error: " + message);
		}
	}
	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header) { }
	}
	public class SerializeField : Attribute { }

	public class AudioClip : Object {
		public float length;
	}
	/// <summary>The speaker: Play prints the clip it plays, unless muted.</summary>
	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1;
		private bool playing;
		private float start;

		public bool isPlaying {
			get { return playing && (loop || Time.time < start + clip.length); }
		}
		public void Play () {
			playing = true;
			start = Time.time;
			if (!mute) {
				Console.WriteLine ("sound: " + clip.name + " volume " + volume);
			}
		}
		public void Stop () {
			playing = false;
		}
	}
}
