// Stand-in for the Unity engine (UnityEngine): camera, sound, animation, rendering and physics
// components. Sound, animation and rendering only record what they are told; physics is run by
// Engine.cs (velocity moves, sphere overlaps give collision and trigger messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float nearClipPlane = 0.3f;
		public float fieldOfView = 60f;

		public static Camera mainCamera
		{
			get
			{
				foreach (GameObject go in Engine.LiveObjects())
				{
					Camera c = go.GetComponent<Camera>();
					if (go.tag == "MainCamera" && c != null)
					{
						return c;
					}
				}
				return null;
			}
		}

		public float pixelWidth
		{
			get { return Screen.width; }
		}

		public float pixelHeight
		{
			get { return Screen.height; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float halfHeight = p.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			float halfWidth = halfHeight * pixelWidth / pixelHeight;
			Vector3 local = new Vector3((p.x / pixelWidth * 2f - 1f) * halfWidth, (p.y / pixelHeight * 2f - 1f) * halfHeight, p.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public List<string> played = new List<string>();

		/// <summary>
		/// Only adds the clip's name to played and makes no sound, unlike Unity, which plays the
		/// clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
			played.Add(clip == null ? "" : clip.name);
		}
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state))
				{
					return null;
				}
				return state;
			}
		}

		public void AddClip(string name)
		{
			states[name] = new AnimationState();
		}

		/// <summary>
		/// Always returns true and only records the name, even one never added with AddClip, unlike
		/// Unity, which returns false when there is no clip to play.
		/// </summary>
		public bool Play(string name)
		{
			playing = name;
			return true;
		}

		public void Stop()
		{
			playing = null;
		}

		internal override void OnCloned()
		{
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> pair in states)
			{
				AnimationState s = new AnimationState();
				s.speed = pair.Value.speed;
				copy[pair.Key] = s;
			}
			states = copy;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];

		internal override void OnCloned()
		{
			Material[] copy = new Material[materials.Length];
			for (int i = 0; i < materials.Length; i++)
			{
				copy[i] = new Material();
				copy[i].name = materials[i].name;
				copy[i].color = materials[i].color;
			}
			materials = copy;
		}
	}

	public class ParticleEmitter : Component
	{
		public float minSize;
		public float maxSize;
		public Vector3 rndVelocity;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public GameObject gameObject;
	}
}
