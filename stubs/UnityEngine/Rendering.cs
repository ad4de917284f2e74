// Stand-in for the engine's cameras (perspective and orthographic projection), renderers,
// materials, lights, texts, audio (the speaker prints what it plays) and animation timing.
// Nothing is drawn.
using System;
using System.Collections.Generic;
using EngineHost;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (Camera cam in World.Live<Camera>())
					if (cam.enabled && cam.tag == "MainCamera") return cam;
				return null;
			}
		}

		float Aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>Half the view's height at distance 1 (perspective) or in units (orthographic).</summary>
		float HalfHeight(float fDepth)
		{
			return orthographic ? orthographicSize : fDepth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float fHalf = HalfHeight(v.z);
			return new Vector3((v.x / (fHalf * Aspect) + 1) * 0.5f * Screen.width, (v.y / fHalf + 1) * 0.5f * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float fHalf = HalfHeight(position.z);
			var v = new Vector3((position.x / Screen.width * 2 - 1) * fHalf * Aspect, (position.y / Screen.height * 2 - 1) * fHalf, position.z);
			return transform.position + transform.rotation * v;
		}
	}

	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);

		public Material(string name) { this.name = name; }

		public Material(Material source)
		{
			name = source.name + " (Instance)";
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] bool mOwnMaterial;

		/// <summary>The renderer's own copy, made on first use.</summary>
		public Material material
		{
			get
			{
				if (!mOwnMaterial)
				{
					sharedMaterial = new Material(sharedMaterial ?? new Material("Default"));
					mOwnMaterial = true;
				}
				return sharedMaterial;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class GUITexture : Behaviour { }

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>The speaker: Play and PlayOneShot print the clip's name.</summary>
	public class AudioSource : Behaviour
	{
		AudioClip mClip;
		float mVolume = 1f;
		[NonSerialized] bool mPlaying;

		/// <summary>A new clip stops what is playing.</summary>
		public AudioClip clip
		{
			get { return mClip; }
			set
			{
				if (value != mClip) mPlaying = false;
				mClip = value;
			}
		}

		public float volume { get { return mVolume; } set { mVolume = Mathf.Clamp01(value); } }
		public bool isPlaying { get { return mPlaying; } }

		public void Play()
		{
			mPlaying = true;
			Console.WriteLine("sound: " + clip?.name);
		}

		public void Stop()
		{
			mPlaying = false;
			Console.WriteLine("sound: stop");
		}

		public void PlayOneShot(AudioClip oneShot) { Console.WriteLine("sound: " + oneShot?.name); }
	}

	public class AnimationClip : Object
	{
		public float length;

		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AnimationState
	{
		public float speed = 1f;
		internal AnimationClip mClip;
	}

	/// <summary>A clip plays for its length divided by its state's speed.</summary>
	public class Animation : Behaviour
	{
		public List<AnimationClip> clips = new List<AnimationClip>();
		[NonSerialized] readonly Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();
		[NonSerialized] float mEndTime = -1f;

		public AnimationState this[string name]
		{
			get
			{
				if (!mStates.TryGetValue(name, out AnimationState state))
				{
					state = new AnimationState { mClip = clips.Find(c => c.name == name) };
					mStates[name] = state;
				}
				return state;
			}
		}

		public bool isPlaying { get { return Time.time < mEndTime; } }

		/// <summary>
		/// This stub ignores newName and finds the clip by its own name, whereas Unity registers
		/// the state under newName.
		/// </summary>
		public void AddClip(AnimationClip clip, string newName) { clips.Add(clip); }

		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state.mClip == null) return false;
			mEndTime = Time.time + state.mClip.length / state.speed;
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>The scripts only name this namespace; a namespace needs one type to exist.</summary>
	internal static class Placeholder { }
}
