// Stand-in for the Unity engine's built-in components (Camera, colliders and physics queries,
// Rigidbody2D, Animator, renderers, textures, TextMesh, Gizmos, audio) and for the Android bridge
// (AndroidJavaClass / AndroidJavaObject over a small stand-in device). Only what the game's scripts
// call, plus the few controls the host needs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>An orthographic camera facing +z.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float depth;

		public static Camera main
		{
			get { return Player.Components<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera" && c.gameObject.activeInHierarchy); }
		}

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), new Vector3(0f, 0f, 1f)); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collider : Behaviour
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 extent = Vector3.Scale(size, s);
				return new Bounds(transform.position + Vector3.Scale(center, s), new Vector3(Math.Abs(extent.x), Math.Abs(extent.y), Math.Abs(extent.z)));
			}
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray) { RaycastHit hit; return Raycast(ray, out hit); }

		/// <summary>The nearest enabled box of an active object that the ray (along +z) passes through.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (BoxCollider box in Player.Components<BoxCollider>())
			{
				if (!box.enabled || !box.gameObject.activeInHierarchy) continue;
				Bounds b = box.bounds;
				if (Math.Abs(ray.origin.x - b.center.x) > b.size.x / 2f || Math.Abs(ray.origin.y - b.center.y) > b.size.y / 2f) continue;
				if (b.max.z < ray.origin.z) continue;
				float distance = Math.Max(0f, b.min.z - ray.origin.z);
				if (distance < best)
				{
					best = distance;
					hitInfo.collider = box;
					hitInfo.distance = distance;
					hitInfo.point = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z + distance);
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Collider2D : Behaviour { }

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public static class Physics2D
	{
		/// <summary>An active circle collider on a layer of the mask whose circle meets the given one.</summary>
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			foreach (CircleCollider2D c in Player.Components<CircleCollider2D>())
			{
				if (!c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (Vector2.Distance(point, c.transform.position) <= radius + c.radius * Math.Abs(c.transform.lossyScale.x)) return c;
			}
			return null;
		}
	}

	public struct LayerMask
	{
		/// <summary>Host control: the project's layer names, by layer number.</summary>
		public static string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(layerNames, layerName); }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	/// <summary>Animator parameters; a clip event sends a message to this object some seconds after a bool turns true.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly List<(string parameter, string message, float delay)> clipEvents = new List<(string parameter, string message, float delay)>();

		/// <summary>Host control: when bool parameter turns true, send message after delay seconds (game time).</summary>
		public void AddClipEvent(string boolParameter, string message, float delay)
		{
			clipEvents.Add((boolParameter, message, delay));
		}

		public void SetBool(string name, bool value)
		{
			bool was = GetBool(name);
			parameters[name] = value;
			if (!value || was) return;
			foreach (var e in clipEvents.Where(e => e.parameter == name))
			{
				string message = e.message;
				MonoBehaviour owner = gameObject.GetComponent<MonoBehaviour>();
				if (owner != null) Player.AddInvoke(owner, message, () => gameObject.SendMessage(message), e.delay, -1f);
				else gameObject.SendMessage(message);
			}
		}

		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
	}

	public class Sprite : Object
	{
		/// <summary>Size in world units at scale 1.</summary>
		public Vector2 size = new Vector2(1f, 1f);
		public Sprite(string name) { this.name = name; }
	}

	public class Texture : Object
	{
		public int width, height;
		public Texture() { }
		public Texture(string name) { this.name = name; }
	}

	public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Reads the screen, which here is blank, so the texture stays blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class Renderer : Behaviour
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(sprite.size.x * s.x), Math.Abs(sprite.size.y * s.y), 0f));
			}
		}
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public static class Gizmos
	{
		public static Color color;
		/// <summary>Every line drawn, as from-to pairs.</summary>
		public static readonly List<KeyValuePair<Vector3, Vector3>> lines = new List<KeyValuePair<Vector3, Vector3>>();
		public static void DrawLine(Vector3 from, Vector3 to) { lines.Add(new KeyValuePair<Vector3, Vector3>(from, to)); }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		bool playing;
		float startedAt;

		public bool isPlaying { get { return playing && clip != null && Time.realtimeSinceStartup < startedAt + clip.length; } }

		/// <summary>Plays only when the source is enabled and has a clip.</summary>
		public void Play()
		{
			if (!enabled || clip == null || !gameObject.activeInHierarchy) return;
			playing = true;
			startedAt = Time.realtimeSinceStartup;
			Player.Print("sound: " + name + " plays " + clip.name);
		}

		public void Stop() { playing = false; }

		/// <summary>Turning the source off silences what it plays.</summary>
		public override bool enabled
		{
			get { return base.enabled; }
			set
			{
				if (!value && isPlaying) Player.Print("sound: " + name + " stops " + clip.name);
				if (!value) playing = false;
				base.enabled = value;
			}
		}
	}

	/// <summary>
	/// A Java object on the stand-in Android device: the activity, its package manager, intents and
	/// the list of installed packages.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		/// <summary>Host control: the apps installed on the device. None unless the host or a test installs one.</summary>
		public static readonly List<string> installedPackages = new List<string>();
		protected readonly string javaClass;
		readonly object value;

		public AndroidJavaObject(string javaClass) : this(javaClass, null) { }
		AndroidJavaObject(string javaClass, object value)
		{
			this.javaClass = javaClass;
			this.value = value;
		}

		public T Call<T>(string method, params object[] args) { return (T)Invoke(method, args); }
		public void Call(string method, params object[] args) { Invoke(method, args); }
		public T Get<T>(string field)
		{
			if (javaClass == "android.content.pm.PackageInfo" && field == "packageName") return (T)value;
			throw new Exception("java.lang.NoSuchFieldError: " + field);
		}
		public T GetStatic<T>(string field)
		{
			if (javaClass == "com.unity3d.player.UnityPlayer" && field == "currentActivity") return (T)(object)new AndroidJavaObject("android.app.Activity");
			throw new Exception("java.lang.NoSuchFieldError: " + field);
		}

		object Invoke(string method, object[] args)
		{
			switch (javaClass + "." + method)
			{
			case "android.app.Activity.getPackageManager":
				return new AndroidJavaObject("android.content.pm.PackageManager");
			case "android.app.Activity.startActivity":
				Player.Print("android activity started: " + ((AndroidJavaObject)args[0]).value);
				return null;
			case "android.content.pm.PackageManager.getLaunchIntentForPackage":
				return installedPackages.Contains((string)args[0]) ? new AndroidJavaObject("android.content.Intent", args[0]) : null;
			case "android.content.pm.PackageManager.getInstalledPackages":
				return new AndroidJavaObject("java.util.List", installedPackages.Select(p => new AndroidJavaObject("android.content.pm.PackageInfo", p)).ToList());
			case "java.util.List.size":
				return ((List<AndroidJavaObject>)value).Count;
			case "java.util.List.get":
				return ((List<AndroidJavaObject>)value)[(int)args[0]];
			}
			throw new Exception("java.lang.NoSuchMethodError: " + javaClass + "." + method);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

// These namespaces exist in the engine; the scripts name them in their usings.
namespace UnityEngine.UI
{
	/// <summary>Placeholder so the namespace exists.</summary>
	public static class NamespaceMarker { }
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Placeholder so the namespace exists.</summary>
	public static class NamespaceMarker { }
}

namespace UnityEngine.Advertisements
{
	/// <summary>Placeholder so the namespace exists.</summary>
	public static class NamespaceMarker { }
}
