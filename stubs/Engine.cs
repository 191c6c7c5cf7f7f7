// The host's part of the stand-in engine: what Unity's player does beyond its scripting API. It keeps
// the scene's objects, loads scenes built in code, steps frames, and keeps trigger overlaps and
// invokes. Only the start and the tests call it.
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 0.02f;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Overlap> overlaps = new List<Overlap>();
		static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string pendingScene;
		internal static double now;

		internal class Invocation
		{
			public MonoBehaviour script;
			public string method;
			public double due;
			public float rate;
		}

		class Overlap
		{
			public Collider a, b;
			public bool entered, parted;
		}

		/// <summary>A new run: the saved PlayerPrefs of that file (none for null), time at 0, no scene.</summary>
		public static void Begin(string prefsFile)
		{
			PlayerPrefs.Open(prefsFile);
			Time.timeScale = 1;
			now = 0;
			pendingScene = null;
			Load(null);
		}

		/// <summary>Replaces the scene with the one registered under that name and starts its scripts.</summary>
		public static void Load(string scene)
		{
			objects.Clear();
			components.Clear();
			invokes.Clear();
			overlaps.Clear();
			awoken.Clear();
			started.Clear();
			if (scene == null)
				return;
			Debug.Log("Loading scene " + scene);
			Scenes[scene]();
			StartScripts();
		}

		public static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name);

		/// <summary>Declares that two colliders start or stop overlapping; the next physics step tells their scripts.</summary>
		public static void Touch(Collider a, Collider b, bool overlapping)
		{
			Overlap overlap = overlaps.Find(o => (o.a == a && o.b == b) || (o.a == b && o.b == a));
			if (overlapping && overlap == null)
				overlaps.Add(new Overlap { a = a, b = b });
			else if (!overlapping && overlap != null)
				overlap.parted = true;
		}

		public static void Wait(float seconds)
		{
			for (int frames = (int)Math.Ceiling(seconds / Step - 0.001); frames > 0; frames--)
				Frame();
		}

		public static void Frame()
		{
			Time.deltaTime = Step * Time.timeScale;
			StartScripts();
			ForStarted(script => Call(script, "FixedUpdate"));
			Physics();
			ForStarted(script => Call(script, "Update"));
			foreach (NavMeshAgent agent in Live<NavMeshAgent>())
				agent.Walk();
			now += Time.deltaTime;
			RunInvokes();
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				Load(scene);
			}
		}

		internal static List<T> Live<T>() => components.OfType<T>().Where(c => c is Component { destroyed: false } component && component.gameObject.activeInHierarchy).ToList();

		static void StartScripts()
		{
			foreach (MonoBehaviour script in Live<MonoBehaviour>())
				if (script.gameObject.activeInHierarchy && awoken.Add(script))
					Call(script, "Awake");
			foreach (MonoBehaviour script in Live<MonoBehaviour>())
				if (script.enabled && script.gameObject.activeInHierarchy && started.Add(script))
					Call(script, "Start");
		}

		static void ForStarted(Action<MonoBehaviour> message)
		{
			foreach (MonoBehaviour script in Live<MonoBehaviour>())
				if (script.enabled && started.Contains(script) && script.gameObject.activeInHierarchy)
					message(script);
		}

		static void Physics()
		{
			foreach (Overlap overlap in overlaps.ToList())
			{
				bool live = overlap.a && overlap.b;
				if (!live || overlap.parted)
					overlaps.Remove(overlap);
				if (!live || !overlap.a.gameObject.activeInHierarchy || !overlap.b.gameObject.activeInHierarchy)
					continue;
				string message = overlap.parted ? "OnTriggerExit" : overlap.entered ? "OnTriggerStay" : "OnTriggerEnter";
				overlap.entered = true;
				foreach (var (to, other) in new[] { (overlap.a, overlap.b), (overlap.b, overlap.a) })
					foreach (MonoBehaviour script in to.gameObject.components.OfType<MonoBehaviour>().ToList())
						Call(script, message, other);
			}
		}

		static void RunInvokes()
		{
			foreach (Invocation invocation in invokes.ToList())
				while (invokes.Contains(invocation) && invocation.due <= now + 1e-6)
				{
					if (invocation.rate < 0)
						invokes.Remove(invocation);
					else
						invocation.due += invocation.rate;
					if (invocation.script)
						Call(invocation.script, invocation.method);
				}
		}

		/// <summary>Calls a script's message method by name, private ones too, when it has one.</summary>
		internal static void Call(MonoBehaviour script, string name, params object[] args)
		{
			var key = (script.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && method.GetParameters().Length == args.Length)
				method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
