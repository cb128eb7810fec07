// A plain stand-in for the Unity engine, which these machines lack and which is not rebuilt: only what src/ and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class GameObject : Object {
		internal static List<GameObject> loaded = new List<GameObject>(); //Objects of the loaded level
		List<Component> components = new List<Component>();
		public string tag;

		public GameObject (string name) {
			this.name = name;
			loaded.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () {
			return (T)(object)components.Find(c => c is T);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			// A tag no object carries gives an empty array here, unlike Unity, which throws for a
			// tag that is not defined.
			return loaded.FindAll(o => o.tag == tag).ToArray();
		}

		//Calls the method, private ones too, on each component that has it
		public void SendMessage (string methodName, object value) {
			foreach (Component component in components) {
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator routine && routine.MoveNext()) {
					MonoBehaviour.running.Add(routine); //Goes on as a coroutine
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public string tag => gameObject.tag;

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal static List<IEnumerator> running = new List<IEnumerator>(); //Coroutines of the loaded level

		//Ends a host frame of half a second: resumes each coroutine whose wait is over
		public static void EndFrame () {
			WaitForSeconds.time += .5f;
			foreach (IEnumerator routine in running.ToArray()) {
				if (!(routine.Current is WaitForSeconds wait && wait.until > WaitForSeconds.time) && !routine.MoveNext()) {
					running.Remove(routine);
				}
			}
		}
	}

	public class WaitForSeconds {
		internal static float time; //Seconds of game time
		internal float until;

		public WaitForSeconds (float seconds) {
			until = time + seconds;
		}
	}

	public class Collider2D : Component {
		public bool isTrigger;
	}

	public class Collision2D {
		public Collider2D collider; //The other object's collider
		public GameObject gameObject => collider.gameObject;
	}

	public class SpriteRenderer : Component {
		public Color color;
	}

	public class TrailRenderer : Component {
		public Material material = new Material();
	}

	public class Material {
		public Color color;
	}

	public class AudioClip : Object { }

	//Prints what it plays; no sound device is used
	public class AudioSource : Component {
		public AudioClip clip;
		public float pitch = 1;

		public void Play () {
			Console.WriteLine("Play " + clip.name + " at pitch " + pitch.ToString("F3"));
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		public static Color black => new Color(0, 0, 0, 1);

		public static Color operator + (Color x, Color y) {
			return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
		}

		public static Color operator / (Color x, float d) {
			return new Color(x.r / d, x.g / d, x.b / d, x.a / d);
		}

		//Equal within float rounding, so colours added up match their sum
		public static bool operator == (Color x, Color y) {
			return MathF.Abs(x.r - y.r) + MathF.Abs(x.g - y.g) + MathF.Abs(x.b - y.b) + MathF.Abs(x.a - y.a) < 1e-5f;
		}

		public static bool operator != (Color x, Color y) {
			return !(x == y);
		}

		public static implicit operator Color32 (Color c) {
			return new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));
		}

		static byte Byte (float v) {
			return (byte)MathF.Round(Math.Clamp(v, 0, 1) * 255);
		}

		public override string ToString () {
			return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a) {
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		public static implicit operator Color (Color32 c) {
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static KeyCode? held; //The key the host holds down this frame

		public static bool GetKeyDown (KeyCode key) {
			// True on every frame the key is held, unlike Unity, which gives true only on the
			// frame it goes down.
			return held == key;
		}
	}

	public static class Application {
		public static int loadedLevel, levelCount = 1;
		public static bool loadAsked; //Tells the host to start the loaded level

		public static void LoadLevel (int index) {
			loadedLevel = index;
			loadAsked = true;
			GameObject.loaded.Clear();
			MonoBehaviour.running.Clear();
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public static class Random {
		/// <summary>
		/// Unlike Unity, whose sequence differs between runs.
		/// </summary>
		static System.Random generator = new System.Random(0); //Seeded, so a run repeats

		public static float Range (float min, float max) {
			return min + (max - min) * generator.NextSingle();
		}
	}
}
