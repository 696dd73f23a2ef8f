// Stands in for the Unity engine: the scene's objects, their components and transforms.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		/// <summary>
		/// Copies a GameObject with its children and components into the scene; component fields are
		/// copied as they are.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Private fields are copied too, and references still point at the original's objects,
			// while Unity copies only serialized fields and points references inside the copied
			// hierarchy at the copies. The started flag is not copied, so copies run Start.
			GameObject copy = Copy ((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent) {
			GameObject copy = new GameObject (original.name) { tag = original.tag };
			copy.SetActive (original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component component in original.components) {
				if (component is Transform)
					continue;
				Component added = copy.Add ((Component)Activator.CreateInstance (component.GetType ()));
				for (Type type = component.GetType (); type != typeof(Component); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						field.SetValue (added, field.GetValue (component));
			}
			foreach (Transform child in original.transform.children)
				Copy (child.gameObject, copy.transform);
			return copy;
		}

		/// <summary>
		/// Takes a GameObject and its children out of the scene.
		/// </summary>
		public static void Destroy (Object obj) {
			// Removal happens at once, where Unity delays it until after the current Update loop.
			GameObject gameObject = (GameObject)obj;
			gameObject.transform.parent = null;
			Remove (gameObject);
		}

		static void Remove (GameObject gameObject) {
			GameObject.scene.Remove (gameObject);
			foreach (Transform child in gameObject.transform.children)
				Remove (child.gameObject);
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			transform = Add (new Transform ());
			scene.Add (this);
		}

		internal T Add<T> (T component) where T : Component {
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T AddComponent<T> () where T : Component, new() {
			return Add (new T ());
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component component in components)
				if (component is T)
					return (T)component;
			return null;
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return scene.Find (o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		internal bool started;
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 position {
			// Only the parent's position is added, while Unity also applies the parent's rotation
			// and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Setting it keeps the world position.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = world;
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index) {
			return children [index];
		}
	}
}
