using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using SWS;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the engine afresh, with PlayerPrefs in a file of its own and the game's static
// state as a new process has it.
public abstract class GameTest : IDisposable
{
	readonly string prefs = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".json");
	protected readonly List<string> logs = new List<string>();

	protected GameTest() { Restart(); }

	// The next run of the game: only what was saved stays.
	protected void Restart()
	{
		Engine.Reset(prefs);
		foreach (Type type in new[] { typeof(SessionManager), typeof(GameConstants) })
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
				field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			// The runtime runs a type initializer once; a new run of the game runs it again.
			DynamicMethod initializer = new DynamicMethod("Initialize", null, Type.EmptyTypes, type.Module, true);
			ILGenerator il = initializer.GetILGenerator();
			il.Emit(OpCodes.Call, type.TypeInitializer);
			il.Emit(OpCodes.Ret);
			initializer.Invoke(null, null);
		}
		Application.logMessageReceived += (message, stack, type) => logs.Add(type == LogType.Exception ? "Exception: " + message : message);
	}

	// A script that throws fails the test, though the frame went on.
	public void Dispose()
	{
		Engine.Reset(prefs);
		File.Delete(prefs);
		Assert.DoesNotContain(logs, l => l.StartsWith("Exception: "));
	}

	protected bool Logged(string text) { return logs.Any(l => l.Contains(text)); }

	protected static void Frame() { Engine.Step(0.02f); }

	protected static void Run(float seconds) { Engine.Run(seconds); }

	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	protected static GameObject New(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.SetActive(active);
		go.transform.parent = parent;
		return go;
	}

	protected static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
	{
		return New(name, parent, active).AddComponent<T>();
	}

	// Sets every unset GameObject or component field to a new child named after it, as a scene's
	// inspector would: GameObjects inactive, components on active objects.
	protected static T Wire<T>(T script) where T : Component
	{
		foreach (FieldInfo field in typeof(T).GetFields())
		{
			Type type = field.FieldType;
			if (field.GetValue(script) != null || type.IsAbstract || (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)))
				continue;
			GameObject go = New(field.Name, script.transform, type != typeof(GameObject));
			field.SetValue(script, type == typeof(GameObject) ? go : (object)(go.GetComponent(type) ?? go.AddComponent(type)));
		}
		return script;
	}

	protected static Collider Player()
	{
		Collider player = Add<CapsuleCollider>("Player");
		player.tag = "Player";
		return player;
	}

	// The menu scene as the game builds it, opened on the given screen.
	protected static GameManager Menu(int screen)
	{
		SessionManager.screenToLoad = screen;
		Scenes.Register();
		Engine.LoadScene(1);
		Frame();
		return Find<GameManager>();
	}

	protected static PathManager Path(params Vector3[] points)
	{
		PathManager path = Add<PathManager>("Path");
		path.waypoints = points.Select(p => New("Waypoint", path.transform).transform).ToArray();
		for (int i = 0; i < points.Length; i++)
			path.waypoints[i].position = points[i];
		return path;
	}

	// An enemy under a parent of its own, walking a 10 m path; each animation is named after its state.
	protected static EnemyAI Enemy(string name, EnemyAI.State state = EnemyAI.State.idle)
	{
		GameObject go = New(name, New(name + "Parent").transform, false);
		EnemyAI enemy = go.AddComponent<EnemyAI>();
		foreach (FieldInfo field in typeof(EnemyAI).GetFields().Where(f => f.Name.EndsWith("Prefix")))
			field.SetValue(enemy, field.Name.Replace("Prefix", ""));
		enemy.animation_ = go.AddComponent<Animation>();
		enemy.walkSpeed = 2f;
		enemy.runSpeed = 5f;
		enemy.currentState = state;
		go.AddComponent<TurnOffComponents>();
		go.AddComponent<splineMove>().pathContainer = Path(Vector3.zero, new Vector3(0f, 0f, 10f));
		go.SetActive(true);
		return enemy;
	}
}
