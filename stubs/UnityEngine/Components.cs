// Stand-in for the Unity engine (UnityEngine): built-in components that keep the state the scripts set and read.
// No sound, drawing or physics.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		bool mPlaying;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;

		public bool isPlaying
		{
			get { return mPlaying; }
		}

		public void Play()
		{
			mPlaying = true;
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void Stop()
		{
			mPlaying = false;
		}
	}

	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		public float speed { get; set; } = 1f;
	}

	// Clips hold no data here: a played animation counts as playing until the next frame, then stops.
	public class Animation : Behaviour
	{
		int mPlayFrame = -1;
		readonly Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();

		public AnimationClip clip { get; set; }

		public bool isPlaying
		{
			get { return mPlayFrame >= 0 && Engine.sFrame <= mPlayFrame; }
		}

		public bool Play()
		{
			mPlayFrame = Engine.sFrame;
			return true;
		}

		public bool Play(string animation)
		{
			return Play();
		}

		public void Stop()
		{
			mPlayFrame = -1;
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!mStates.TryGetValue(name, out s))
					mStates[name] = s = new AnimationState();
				return s;
			}
		}
	}

	// No particle data either: a played system counts as playing until the next frame, then stops.
	public class ParticleSystem : Component
	{
		int mPlayFrame = -1;

		public bool enableEmission { get; set; } = true;

		public bool isStopped
		{
			get { return mPlayFrame < 0 || Engine.sFrame > mPlayFrame; }
		}

		public void Play()
		{
			mPlayFrame = Engine.sFrame;
		}

		public void Stop()
		{
			mPlayFrame = -1;
		}
	}

	// Orthographic, NGUI-style (half-height 1 world unit), on a 1280x720 screen (the game's reference size);
	// the view ignores the camera's scale, like Unity.
	public class Camera : Behaviour
	{
		const float Size = 1f;

		public Color backgroundColor { get; set; }

		public float pixelWidth
		{
			get { return 1280f; }
		}

		public float pixelHeight
		{
			get { return 720f; }
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 v = Quaternion.Inverse(t.Rotation()) * (position - t.position);
			float aspect = pixelWidth / pixelHeight;
			return new Vector3((v.x / (Size * aspect) + 1f) * 0.5f * pixelWidth, (v.y / Size + 1f) * 0.5f * pixelHeight, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Transform t = transform;
			float aspect = pixelWidth / pixelHeight;
			Vector3 v = new Vector3((position.x / pixelWidth * 2f - 1f) * Size * aspect, (position.y / pixelHeight * 2f - 1f) * Size, position.z);
			return t.Rotation() * v + t.position;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public bool useGravity { get; set; } = true;
	}
}
