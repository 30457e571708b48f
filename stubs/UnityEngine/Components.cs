// Stand-in for Unity's built-in components (UnityEngine), not the engine: cameras, rendering,
// lights, sound, animation, particles, character and navigation components keep their state and
// draw, play or simulate nothing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RenderingPath
	{
		UsePlayerSettings,
		VertexLit,
		Forward,
		DeferredLighting,
		DeferredShading
	}

	public class Camera : Behaviour
	{
		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;

		public RenderTexture targetTexture;

		/// <summary>
		/// The first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (c.enabled && c.tag == "MainCamera")
					{
						return c;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// The player settings' path is forward.
		/// </summary>
		public RenderingPath actualRenderingPath
		{
			get { return renderingPath == RenderingPath.UsePlayerSettings ? RenderingPath.Forward : renderingPath; }
		}

		/// <summary>
		/// Draws nothing and leaves targetTexture untouched, where Unity renders the camera's view
		/// into it.
		/// </summary>
		public void Render()
		{
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Texture2D : Texture
	{
		Color32[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public void SetPixels32(Color32[] colors)
		{
			pixels = colors;
		}

		public void Apply()
		{
		}
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture)
		{
		}
	}

	/// <summary>
	/// Has the properties that have been set.
	/// </summary>
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public bool HasProperty(string name)
		{
			return colors.ContainsKey(name);
		}

		public void SetColor(string name, Color value)
		{
			colors[name] = value;
		}

		public Color GetColor(string name)
		{
			return colors[name];
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		public Material[] materials = new Material[0];
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class Light : Behaviour
	{
		public float range = 10f;
	}

	public class FlareLayer : Behaviour
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Play sets isPlaying until Stop is called, with no clip to end it, whereas Unity clears
		/// it when the clip finishes.
		/// </summary>
		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class AudioListener : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name)
		{
			bool v;
			return bools.TryGetValue(name, out v) && v;
		}
	}

	public enum AnimationCullingType
	{
		AlwaysAnimate,
		BasedOnRenderers
	}

	public class AnimationClip : Object
	{
		public Bounds localBounds;

		public float length = 1f;

		/// <summary>
		/// Leaves the object as it is, where Unity poses it at that time of the clip.
		/// </summary>
		public void SampleAnimation(GameObject go, float time)
		{
		}
	}

	public class AnimationState
	{
		public AnimationClip clip;

		public string name;
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();

		public AnimationCullingType cullingType = AnimationCullingType.AlwaysAnimate;

		public bool isPlaying { get; private set; }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { clip = clip, name = newName });
		}

		public void Play() { isPlaying = true; }

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}

	public class ParticleSystem : Component
	{
		public bool loop = true;

		public bool enableEmission = true;

		public bool isPlaying { get; private set; }

		/// <summary>
		/// The simulated time.
		/// </summary>
		public float time;

		public ParticleSystem() { isPlaying = true; }

		public void Play() { isPlaying = true; }

		public bool IsAlive() { return isPlaying; }

		public void Simulate(float t) { time = t; }
	}

	public class CharacterController : Component
	{
		public void Move(Vector3 motion)
		{
			// Moves by the full motion with no collision check and returns nothing, unlike Unity,
			// which slides against colliders and returns collision flags.
			transform.position = transform.position + motion;
		}
	}

	public class NavMeshPath
	{
		public Vector3[] corners = new Vector3[0];
	}

	/// <summary>
	/// There is no navigation mesh: a path runs straight to the target.
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;
		public float speed = 3.5f;
		public float angularSpeed = 120f;

		public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
		{
			path.corners = new Vector3[] { transform.position, targetPosition };
			return true;
		}
	}
}
