// Stand-in for the engine's UnityEngine assembly, so the scripts build and run outside the engine:
// only the members the scripts and their host call, with no rendering, physics or editor.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class ExecuteInEditMode : Attribute {
	}
	public class HideInInspector : Attribute {
	}
	public class Object {
		bool destroyed;
		public static void DestroyImmediate (Object obj) {
			obj.destroyed = true;
		}
		public static implicit operator bool (Object obj) {
			return obj != null && !obj.destroyed;
		}
	}
	public class GameObject : Object {
		List<Component> components = new List<Component> ();
		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}
		public T GetComponent<T> () where T : Component {
			return (T) components.Find (c => c is T);
		}
		/// <summary>
		/// Calls the named method, public or not, on each component that has one, as the engine
		/// sends its messages.
		/// </summary>
		public void SendMessage (string methodName) {
			foreach (Component component in components.ToArray ()) {
				MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
					method.Invoke (component, null);
			}
		}
	}
	public class Component : Object {
		public GameObject gameObject;
		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}
	public class MonoBehaviour : Component {
	}
	public class ScriptableObject : Object {
		public static T CreateInstance<T> () where T : ScriptableObject, new () {
			return new T ();
		}
	}
	public struct Vector2 {
		public float x;
		public float y;
		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}
	public class Mesh : Object {
		Vector2[] uvs = new Vector2[0];
		/// <summary>
		/// Like the engine's, a read returns a new copy and a write copies the array in.
		/// </summary>
		public Vector2[] uv {
			get { return (Vector2[]) uvs.Clone (); }
			set { uvs = (Vector2[]) value.Clone (); }
		}
	}
	public class MeshFilter : Component {
		public Mesh sharedMesh;
	}
	public class MeshCollider : Component {
	}
	public struct RaycastHit {
	}
	public class Event {
	}
	public static class Application {
		public static bool isPlaying;
	}
	public static class Mathf {
		/// <summary>
		/// A half rounds to the even number.
		/// </summary>
		public static int RoundToInt (float f) {
			return (int) Math.Round (f);
		}
	}
}
