// Stand-in of the Unity engine (headless): the engine's components. Art, sound and physics are not rendered or
// simulated; each component records what the game asks of it so that the start program can show it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = Vector2.one;
		public int renderQueue;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Material() { }
		internal Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; mainTextureScale = source.mainTextureScale; renderQueue = source.renderQueue; }
		public void SetFloat(string name, float value) { floats[name] = value; }
	}

	public class Font : Object
	{
		Material fontMaterial;
		public Material material { get { return fontMaterial ?? (fontMaterial = new Material { name = name }); } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		Material shared;
		bool instanced;
		public Material sharedMaterial { get { return shared ?? (shared = new Material { name = "Default" }); } set { shared = value; instanced = false; } }
		public Material material
		{
			get { if (!instanced) { shared = new Material(sharedMaterial); instanced = true; } return shared; }
			set { shared = value; instanced = true; }
		}
		public Material[] materials { get { return new[] { material }; } set { if (value != null && value.Length > 0) material = value[0]; } }
		internal void Copied() { instanced = false; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1;
		public Font font;
		public int fontSize;
		public Color color = Color.white;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal bool onDemand;
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		internal Vector3 force;
		public void AddForce(Vector3 force, ForceMode mode) { this.force = this.force + force; }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
	}

	public class AudioSource : Behaviour
	{
		AudioClip audioClip;
		/// <summary>
		/// An unset clip gives a new clip named after the object in this stub, where Unity gives
		/// null.
		/// </summary>
		public AudioClip clip { get { return audioClip ?? (audioClip = new AudioClip { name = name }); } set { audioClip = value; } }
		internal bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class ParticleSystem : Component
	{
		public float startSpeed = 5;
		internal int emitted;
		public void Play() { }
		public void Emit(int count) { emitted += count; }
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	// A state or clip that nothing declares lasts one second; the scene table or a prefab declares the clips whose
	// events a job needs (Host.ClipEvent), and those fire on the frame clock.
	public class Animator : Behaviour
	{
		public float speed = 1;
		internal string state = "";
		internal float stateEnd;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void Play(string stateName) { state = stateName; stateEnd = Time.time + Host.Played(gameObject, stateName); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public void StopPlayback() { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = Time.time < stateEnd ? state : "" }; }
		internal string Current { get { return Time.time < stateEnd ? state : ""; } }
	}

	public enum QueueMode { CompleteOthers, PlayNow }

	public class AnimationState
	{
		public float normalizedTime;
		public float speed = 1;
		internal string clipName;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		internal string playing;
		internal float playEnd;
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { clipName = name };
				return s;
			}
		}
		public bool Play(string animation) { playing = animation; playEnd = Time.time + Host.Played(gameObject, animation); return true; }
		public bool Play() { return Play(playing ?? name); }
		public AnimationState PlayQueued(string animation) { Play(animation); return this[animation]; }
		public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation); }
		public void Stop() { playEnd = 0; playing = null; }
		public bool isPlaying { get { return Time.time < playEnd; } }
		internal void Copied() { states = states.ToDictionary(p => p.Key, p => new AnimationState { clipName = p.Key, speed = p.Value.speed, normalizedTime = p.Value.normalizedTime }); }
	}

	// Screen and world coincide: one screen unit is one world unit in x and y.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		/// <summary>
		/// Fixed at 16:9 in this stub, while Unity's aspect follows the screen or view size.
		/// </summary>
		public float aspect { get { return 16f / 9f; } }
		public static Camera main
		{
			get
			{
				// Chosen by the name Main Camera, else any active camera. Unity's Camera.main
				// takes an enabled camera tagged MainCamera.
				GameObject go = Host.objects.FirstOrDefault(o => o.name == "Main Camera" && o.activeInHierarchy && o.components.Any(c => c is Camera))
					?? Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.components.Any(c => c is Camera));
				return go == null ? null : (Camera)go.components.First(c => c is Camera);
			}
		}
		/// <summary>
		/// Returns the point unchanged, where Unity maps it through the camera's projection and
		/// transform.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Ray ScreenPointToRay(Vector3 pos) { return new Ray(new Vector3(pos.x, pos.y, -10), Vector3.forward); }
	}

	public static class Physics
	{
		internal const int DefaultRaycastLayers = ~(1 << 2);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
		/// <summary>
		/// Direction and maxDistance are ignored in this stub. Only the origin's x and y pick the
		/// object through Host.HitTest, unlike Unity's cast along the ray in 3D.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			GameObject hit = Host.HitTest(ray.origin.x, ray.origin.y, layerMask);
			hitInfo = new RaycastHit { hitTransform = hit == null ? null : hit.transform };
			return hit != null;
		}
	}
}
