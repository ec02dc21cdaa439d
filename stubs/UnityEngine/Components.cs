// Stand-in for the Unity engine: cameras, renderers, animation, audio, particles, textures, GUI
// styles, UI, events, touch and navigation. There is no device to render or play on: each keeps the
// plain state the scripts set, for the matching Unity getter to read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float farClipPlane = 1000f;
		public float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				return Engine.ActiveObjects().Where(go => go.CompareTag("MainCamera"))
					.Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		// A perspective camera: z is the distance in front of it.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = MathF.Tan(fieldOfView * MathF.PI / 360f) * position.z;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * halfWidth, (position.y / Screen.height * 2f - 1f) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class LineRenderer : Renderer { }

	public class AnimationState
	{
		public float speed = 1f;
	}

	// Clips are not modelled: Play names the clip that plays until Stop or another Play ("" for the
	// default clip).
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public bool isPlaying { get { return playing != null; } }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state))
					states[name] = state = new AnimationState();
				return state;
			}
		}

		public bool Play() { return Play(""); }

		/// <summary>
		/// Play always returns true here and only records the name; Unity returns false when there
		/// is no clip to play.
		/// </summary>
		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}

		/// <summary>
		/// Switches at once in this stub; Unity blends over a fade time.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }

		public void Stop() { playing = null; }

		public bool IsPlaying(string name) { return playing == name; }
	}

	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;

		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true once Play is called, since no clip ever ends here; in Unity it
		/// turns false when the clip finishes.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class ParticleEmitter : Component
	{
		public int particleCount;

		public void Emit() { particleCount++; }
	}

	public enum TextureFormat { Alpha8 }

	public class Texture2D : Object
	{
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { Resize(width, height); }

		public int width { get; private set; }
		public int height { get; private set; }
		public Vector2 texelSize { get { return new Vector2(1f / width, 1f / height); } }

		internal void Resize(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		/// <summary>
		/// rect and pivot are ignored in this stub; Unity uses them to cut and place the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
	}

	public enum TextAnchor { UpperLeft }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
		public Sprite sprite;
	}

	public class Slider : MonoBehaviour
	{
		public float value;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public class EventTrigger : MonoBehaviour
	{
		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnDrag(PointerEventData eventData) { }
		public virtual void OnEndDrag(PointerEventData eventData) { }
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public bool isStopped;

		public void Stop() { isStopped = true; }
		public void Resume() { isStopped = false; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { calls.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in calls.ToArray())
				call();
		}

		// For Instantiate: a listener on an object inside the copied hierarchy moves to its copy.
		internal UnityEvent Copy(Func<object, object> remap)
		{
			UnityEvent copy = new UnityEvent();
			foreach (UnityAction call in calls)
				copy.calls.Add((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), remap(call.Target), call.Method));
			return copy;
		}
	}
}
