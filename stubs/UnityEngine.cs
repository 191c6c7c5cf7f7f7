// Stand-in for the Unity engine's UnityEngine namespace: a plain engine that runs the game's
// scripts in a console, with only the members the scripts use. Engine.cs is the host's part.
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null and tests false.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static void Destroy(Object obj)
		{
			// Takes effect at once in this stub, so the object tests false straight away; Unity
			// destroys it only after the current update loop.
			obj.destroyed = true;
			if (obj is Component c)
				c.gameObject.components.Remove(c);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.Live<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		internal bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only sets the flag in this stub: no OnEnable or OnDisable is sent, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => active = value;
		public bool CompareTag(string value) => tag == value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			Engine.components.Add(component);
			return component;
		}

		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(script, methodName);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// An undefined tag gives null in this stub, unlike Unity, which throws.
			return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public bool CompareTag(string value) => gameObject.CompareTag(value);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { script = this, method = methodName, due = Engine.now + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.script == this && i.method == methodName);
		}
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		/// <summary>
		/// A plain field in this stub: moving a parent leaves its children's positions as they
		/// were, unlike Unity, where children follow their parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Transform GetChild(int index) => children[index];
	}

	public class Collider : Component { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;

		public void SetColor(string propertyName, Color value) => colors[propertyName] = value;
	}

	public class Texture : Object { }

	public class Sprite : Object { }

	public class AnimationClip : Object
	{
		public float length;
	}

	/// <summary>Plays a named clip for the length of its clip, on game time.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		string playing;
		double end;

		public bool isPlaying => playing != null && Engine.now < end;
		public bool IsPlaying(string name) => isPlaying && playing == name;
		public void Stop() => playing = null;

		public void Play(string name)
		{
			// Any name plays in this stub, timed by the one clip's length; Unity plays only a clip
			// added under that name.
			playing = name;
			end = Engine.now + clip.length;
		}
	}

	public class AudioClip : Object { }

	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	/// <summary>No sound device: Play prints the clip it would play while the volume is up.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		public bool loop;
		public AudioRolloffMode rolloffMode;

		public void Stop() { }

		public void Play()
		{
			if (AudioListener.volume > 0)
				Debug.Log("Sound: " + clip.name);
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	/// <summary>No navigation mesh: the agent walks straight to its destination at its speed.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 destination;
		double asked;

		/// <summary>A path is ready on the frame after it is asked for; until then no distance is known.</summary>
		public bool pathPending { get; private set; }

		public float remainingDistance => pathPending ? 0 : Vector3.Distance(transform.position, destination);

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			pathPending = true;
			asked = Engine.now;
			return true;
		}

		internal void Walk()
		{
			if (pathPending && asked == Engine.now)
				return;
			pathPending = false;
			transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
		}
	}

	public class HideInInspector : Attribute { }

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance(current, target);
			if (distance <= maxDistanceDelta)
				return target;
			float k = maxDistanceDelta / distance;
			return new Vector3(current.x + (target.x - current.x) * k, current.y + (target.y - current.y) * k, current.z + (target.z - current.z) * k);
		}

		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public struct Quaternion { }

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Random
	{
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	}

	public static class Mathf
	{
		public static float Min(float a, float b) => Math.Min(a, b);
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class Application
	{
		/// <summary>The scene is replaced at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.pendingScene = name;

		public static void OpenURL(string url) => Debug.Log("Opening " + url);
	}

	/// <summary>Saved in a JSON file, written on every change, so the values last between runs.</summary>
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static IReadOnlyDictionary<string, object> All => values;

		internal static void Open(string path)
		{
			file = path;
			values = new Dictionary<string, object>();
			if (path == null || !File.Exists(path))
				return;
			foreach (var saved in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
				values[saved.Key] = saved.Value.ValueKind == JsonValueKind.Number ? saved.Value.GetInt32() : saved.Value.GetString();
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			if (file != null)
				File.WriteAllText(file, JsonSerializer.Serialize(values));
		}

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
		public static bool HasKey(string key) => values.ContainsKey(key);
	}
}
