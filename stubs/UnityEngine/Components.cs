// Stand-in for the Unity engine's built-in components (Unity is not available here): cameras with
// screen rays, box colliders with raycasts, and components that only hold state (renderer, audio,
// text mesh, animation, animator, light).
using System;
using StandIn;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		internal float fieldOfView = 60f;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects)
					if (go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		public static Camera mainCamera => main;

		float aspect => Screen.height == 0 ? 1f : (float)Screen.width / Screen.height;

		/// <summary>A ray through a screen point (pixels, origin bottom left).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2f - 1f, ny = position.y / Screen.height * 2f - 1f;
			Transform t = transform;
			if (orthographic)
				return new Ray(t.position + t.right * (nx * orthographicSize * aspect) + t.up * (ny * orthographicSize), t.forward);
			float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			return new Ray(t.position, t.forward + t.right * (nx * h * aspect) + t.up * (ny * h));
		}

		/// <summary>The screen point (pixels, origin bottom left) of a world point; z is its depth.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Transform t = transform;
			Vector3 v = p - t.position;
			float depth = Vector3.Dot(v, t.forward), x = Vector3.Dot(v, t.right), y = Vector3.Dot(v, t.up);
			float sx, sy;
			if (orthographic) { sx = x / (orthographicSize * aspect); sy = y / orthographicSize; }
			else { float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * depth; sx = x / (h * aspect); sy = y / h; }
			return new Vector3((sx + 1f) / 2f * Screen.width, (sy + 1f) / 2f * Screen.height, depth);
		}

		internal override void CopyFrom(Component original, Func<object, object> remap)
		{
			var c = (Camera)original;
			enabled = c.enabled; orthographic = c.orthographic; orthographicSize = c.orthographicSize; fieldOfView = c.fieldOfView;
		}
	}

	public class Material
	{
		public Texture mainTexture;
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override void CopyFrom(Component original, Func<object, object> remap)
		{
			var r = (Renderer)original;
			enabled = r.enabled;
			material = new Material { mainTexture = r.material.mainTexture, color = r.material.color };
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	/// <summary>A box in the object's local space; its world box follows position, rotation and
	/// scale.</summary>
	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal bool Hit(Ray ray, out float distance)
		{
			distance = 0f;
			Vector3 s = transform.lossyScale;
			// The ray is taken into the box's own axes (a rotation keeps distances).
			Quaternion toLocal = Quaternion.Inverse(transform.rotation);
			Vector3 origin = toLocal * (ray.origin - transform.position), direction = toLocal * ray.direction;
			Vector3 c = Vector3.Scale(s, center);
			Vector3 half = Vector3.Scale(s, size) / 2f;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] lo = { c.x - half.x, c.y - half.y, c.z - half.z }, hi = { c.x + half.x, c.y + half.y, c.z + half.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			if (tmax < tmin || tmin < 0f) return false;
			distance = tmin;
			return true;
		}

		internal override void CopyFrom(Component original, Func<object, object> remap)
		{
			var b = (BoxCollider)original;
			enabled = b.enabled; center = b.center; size = b.size;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform => collider == null ? null : collider.transform;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider that the ray enters within maxDistance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			float best = maxDistance;
			bool found = false;
			foreach (GameObject go in Engine.Objects)
				foreach (Component c in go.components)
					if (c is BoxCollider box && box.enabled && !box.destroyed && box.Hit(ray, out float d) && d <= best)
					{
						best = d;
						found = true;
						hitInfo = new RaycastHit { point = ray.origin + ray.direction * d, collider = box };
					}
			return found;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
			Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
	}

	public sealed class AudioSource : Behaviour
	{
		public float volume = 1f;
		/// <summary>Length of the clip in seconds; a looping source plays until stopped.</summary>
		public float length = 1f;
		public bool loop;
		double startedAt = double.NaN;

		public void Play() => startedAt = Time.now;
		public void Stop() => startedAt = double.NaN;
		public bool isPlaying => !double.IsNaN(startedAt) && (loop || Time.now - startedAt < length);

		internal override void CopyFrom(Component original, Func<object, object> remap)
		{
			var a = (AudioSource)original;
			volume = a.volume; length = a.length; loop = a.loop;
		}
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
		internal override void CopyFrom(Component original, Func<object, object> remap) => text = ((TextMesh)original).text;
	}

	/// <summary>Its clips are blank placeholders with no length, so one that is played has ended
	/// by the time anything asks.</summary>
	public sealed class Animation : Behaviour
	{
		public bool Play() => Play("");
		public bool Play(string animation) => true;
		public bool isPlaying => false;
	}

	/// <summary>Takes the parameters that drive the creatures' (absent) animations.</summary>
	public sealed class Animator : Behaviour
	{
		public void SetBool(string name, bool value) { }
	}

	public sealed class Light : Behaviour
	{
		public float intensity;
		internal override void CopyFrom(Component original, Func<object, object> remap) => intensity = ((Light)original).intensity;
	}
}
