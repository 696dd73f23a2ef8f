// Stands in for the Unity engine: vectors, colliders, rays and a plain orthographic camera, one
// world unit to one screen pixel.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3 (); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Quaternion {
		public static Quaternion identity {
			get { return new Quaternion (); }
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
	}

	/// <summary>
	/// A box of its transform's localScale around its position.
	/// </summary>
	public class Collider : Component {
	}

	public static class Physics {

		/// <summary>
		/// Finds the nearest collider of an active object in front of the ray. Rays run along +z, the
		/// only way the camera casts them.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit ();
			foreach (GameObject o in GameObject.scene) {
				Collider collider = o.GetComponent<Collider> ();
				Vector3 centre = o.transform.position, size = o.transform.localScale;
				float distance = centre.z - size.z / 2 - ray.origin.z;
				if (collider != null && o.activeInHierarchy
				    && Math.Abs (ray.origin.x - centre.x) <= size.x / 2 && Math.Abs (ray.origin.y - centre.y) <= size.y / 2
				    && distance >= 0 && distance <= maxDistance) {
					maxDistance = distance;
					hit.collider = collider;
					hit.point = ray.origin + new Vector3 (0, 0, distance);
				}
			}
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour {

		public static Camera main {
			get { return GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera> (); }
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return transform.position + position;
		}

		public Ray ScreenPointToRay (Vector3 position) {
			return new Ray (ScreenToWorldPoint (position), new Vector3 (0, 0, 1));
		}
	}

	public static class Screen {
		public const int width = 800, height = 600;
	}
}
