// Stand-in for the Unity engine: the host side, the one part with no Unity twin. It registers scene
// builders, loads scenes, runs frames (Start, FixedUpdate, bodies, Update, Invoke, coroutines, OnGUI,
// Destroy, scene loads), quits, and resets everything for the next test. Messages are called by name,
// private or not, as Unity calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;
	}

	public static class Engine
	{
		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double at;
			public float repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int frame;

		public static void RegisterScene(int buildIndex, Action build)
		{
			scenes[buildIndex] = build;
		}

		// Unloads every object, then builds the scene at once.
		public static void LoadScene(int buildIndex)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					DestroyNow(go);
			Action build;
			if (scenes.TryGetValue(buildIndex, out build))
				build();
			else
				Debug.LogError("Scene with build index " + buildIndex + " couldn't be loaded: no builder is registered for it");
		}

		public static void Run(float seconds, float step = 0.02f)
		{
			for (float t = 0f; t < seconds - step / 2f; t += step)
				Step(step);
		}

		/// <summary>
		/// Each Step runs FixedUpdate exactly once, whatever dt is; Unity runs it as many times as
		/// fixed timesteps fit into the elapsed time, so a dt other than the fixed step changes how
		/// often physics code runs compared with Unity.
		/// </summary>
		public static void Step(float dt)
		{
			frame++;
			Time.unscaledDeltaTime = dt;
			Time.unscaledNow += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.now += Time.deltaTime;

			foreach (MonoBehaviour b in LiveBehaviours())
				if (!b.started && b.live)
				{
					b.started = true;
					if (Call(b, "Start") is IEnumerator routine)
						b.StartCoroutine(routine);
				}
			Send("FixedUpdate");
			foreach (Rigidbody body in ActiveObjects().SelectMany(go => go.components).OfType<Rigidbody>())
				if (!body.isKinematic)
					body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
			Send("Update");

			foreach (Invocation call in invocations.ToArray())
			{
				if (call.target.IsDestroyed)
					invocations.Remove(call);
				else if (Time.now >= call.at)
				{
					if (call.repeat > 0f)
						call.at += call.repeat;
					else
						invocations.Remove(call);
					Call(call.target, call.method);
				}
			}
			foreach (Coroutine routine in coroutines.ToArray())
				if (!routine.done && Ready(routine))
					Advance(routine);
			Send("OnGUI");

			foreach (KeyValuePair<Object, double> entry in doomed.ToArray())
				if (Time.now >= entry.Value)
				{
					doomed.Remove(entry);
					DestroyNow(entry.Key);
				}
			if (loads.Count > 0 && loads[0].allowSceneActivation)
			{
				AsyncOperation load = loads[0];
				loads.RemoveAt(0);
				LoadScene(load.scene);
				load.isDone = true;
			}
		}

		// OnApplicationQuit, then PlayerPrefs are saved.
		public static void Quit()
		{
			foreach (MonoBehaviour b in LiveBehaviours())
				Call(b, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		// Destroys every object (OnDisable and OnDestroy run), clears time, queues and scenes, and reads
		// PlayerPrefs anew from the given file.
		public static void Reset(string prefsFile)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					DestroyNow(go);
			objects.Clear();
			coroutines.Clear();
			invocations.Clear();
			doomed.Clear();
			loads.Clear();
			scenes.Clear();
			frame = 0;
			Time.now = Time.unscaledNow = 0;
			Time.deltaTime = Time.unscaledDeltaTime = 0f;
			Time.timeScale = 1f;
			Application.ClearLog();
			QualitySettings.SetQualityLevel(0);
			PlayerPrefs.Load(prefsFile);
		}

		internal static AsyncOperation RequestLoad(int buildIndex)
		{
			AsyncOperation load = new AsyncOperation { scene = buildIndex };
			loads.Add(load);
			return load;
		}

		internal static IEnumerable<GameObject> ActiveObjects()
		{
			return objects.Where(go => go.activeInHierarchy).ToArray();
		}

		static MonoBehaviour[] LiveBehaviours()
		{
			return ActiveObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.live).ToArray();
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in LiveBehaviours())
				if (b.live && b.started && !b.IsDestroyed)
					Call(b, message);
		}

		static MethodInfo Find(Type type, string name, int arguments)
		{
			string key = type.FullName + "." + name + "/" + arguments;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments);
			methods[key] = found;
			return found;
		}

		// An exception in a script is logged and the frame goes on, as in Unity.
		static object Invoke(MethodInfo method, object target, object[] arguments)
		{
			try
			{
				return method.Invoke(target, arguments);
			}
			catch (TargetInvocationException e)
			{
				Debug.Write(e.InnerException.ToString(), LogType.Exception);
				return null;
			}
		}

		static object Call(MonoBehaviour b, string name)
		{
			MethodInfo method = Find(b.GetType(), name, 0);
			return method == null ? null : Invoke(method, b, null);
		}

		internal static void SendMessage(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy)
				return;
			bool received = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo method = Find(b.GetType(), name, value == null ? 0 : 1) ?? Find(b.GetType(), name, value == null ? 1 : 0);
				if (method == null)
					continue;
				received = true;
				Invoke(method, b, method.GetParameters().Length == 1 ? new[] { value } : null);
			}
			if (!received)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			SetEnabled(b, true);
		}

		internal static void SetEnabled(MonoBehaviour b, bool on)
		{
			if (on && !b.live && b.enabled && b.gameObject.activeInHierarchy && !b.IsDestroyed)
			{
				b.live = true;
				Call(b, "OnEnable");
			}
			else if (!on && b.live)
			{
				b.live = false;
				Call(b, "OnDisable");
			}
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (go.activeInHierarchy != was)
				SetLive(go, !was);
		}

		// Awake and OnEnable on activation, parents first; OnDisable on deactivation, which also stops
		// the object's coroutines.
		static void SetLive(GameObject go, bool on)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (go.activeInHierarchy != on)
					return;
				if (on)
					Wake(b);
				else
				{
					SetEnabled(b, false);
					StopCoroutines(b);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					SetLive(child.gameObject, on);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(coroutine);
			Advance(coroutine);
			return coroutine;
		}

		internal static void StopCoroutine(Coroutine coroutine)
		{
			if (coroutine == null)
				return;
			coroutine.done = true;
			coroutines.Remove(coroutine);
		}

		static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine coroutine in coroutines.Where(c => c.owner == owner).ToArray())
				StopCoroutine(coroutine);
		}

		static void Advance(Coroutine coroutine)
		{
			bool more;
			try
			{
				more = coroutine.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.Write(e.ToString(), LogType.Exception);
				more = false;
			}
			if (!more)
			{
				StopCoroutine(coroutine);
				return;
			}
			coroutine.wait = coroutine.routine.Current;
			coroutine.frame = frame;
			if (coroutine.wait is WaitForSeconds seconds)
				coroutine.until = Time.now + seconds.seconds;
		}

		static bool Ready(Coroutine coroutine)
		{
			object wait = coroutine.wait;
			if (wait is WaitForSeconds)
				return Time.now >= coroutine.until;
			if (wait is Coroutine other)
				return other.done;
			if (wait is WWW www)
				return www.isDone;
			if (wait is AsyncOperation load)
				return load.isDone;
			return frame > coroutine.frame;
		}

		internal static void Invoke(MonoBehaviour target, string method, float time, float repeat)
		{
			invocations.Add(new Invocation { target = target, method = method, at = Time.now + time, repeat = repeat });
		}

		internal static void Destroy(Object obj, float t)
		{
			doomed.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}

		// OnDisable, then OnDestroy for every script of the hierarchy while all of it can still be
		// reached, then the objects are gone.
		internal static void DestroyNow(Object obj)
		{
			if (obj.IsDestroyed)
				return;
			if (obj is GameObject root)
			{
				List<GameObject> all = new List<GameObject>();
				Collect(root, all);
				MonoBehaviour[] behaviours = all.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
				foreach (MonoBehaviour b in behaviours)
				{
					SetEnabled(b, false);
					StopCoroutines(b);
				}
				foreach (MonoBehaviour b in behaviours)
					if (b.awoken)
						Call(b, "OnDestroy");
				foreach (GameObject go in all)
				{
					go.destroyed = true;
					objects.Remove(go);
				}
				root.transform.SetParentRaw(null);
			}
			else if (obj is Component component)
			{
				if (component is MonoBehaviour b)
				{
					SetEnabled(b, false);
					StopCoroutines(b);
					if (b.awoken)
						Call(b, "OnDestroy");
				}
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
			else
				obj.destroyed = true;
		}

		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, all);
		}

		// Copies the hierarchy and its components' public fields; references inside the copy point at
		// the copy. Awake runs once it is placed, if the original is active.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<object, object> pair in map.ToArray())
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			copy.SetActive(source.activeSelf);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.activeFlag = parent != null && source.activeFlag;
			go.transform.SetParentRaw(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component component in source.components)
				if (!(component is Transform))
				{
					Component made = (Component)Activator.CreateInstance(component.GetType());
					made.gameObject = go;
					go.components.Add(made);
					map[component] = made;
				}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component from, object to, Dictionary<object, object> map)
		{
			if (from is Behaviour behaviour)
				((Behaviour)to).enabledFlag = behaviour.enabledFlag;
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					field.SetValue(to, Remap(field.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value is Object && map.TryGetValue(value, out mapped))
				return mapped;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			if (value is Events.UnityEvent unityEvent)
				return unityEvent.Copy(target => Remap(target, map));
			return value;
		}
	}
}
