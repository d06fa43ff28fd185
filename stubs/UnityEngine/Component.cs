// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour and Coroutine.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;

		// Null for a component made with `new` (detached: it never gets messages).
		public GameObject gameObject
		{
			get { return mGameObject; }
		}

		public Transform transform
		{
			get { return (object)mGameObject != null ? mGameObject.transform : null; }
		}

		public string tag
		{
			get { return mGameObject.tag; }
		}

		public T GetComponent<T>()
		{
			return mGameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return mGameObject.GetComponentInChildren<T>();
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public ParticleSystem particleSystem
		{
			get { return GetComponent<ParticleSystem>(); }
		}
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;

		// Toggling it on an active object sends OnEnable/OnDisable.
		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value)
					return;
				mEnabled = value;
				Engine.Refresh(this as MonoBehaviour);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mStarted;
		internal bool mEnabledSent;
		internal bool mPending;

		// Calls the method (private ones too) after the delay, in game time.
		public void Invoke(string methodName, float time)
		{
			Engine.Invoke(this, methodName, time);
		}

		// Runs at once to the first yield, then resumes each frame after Update.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal object mWait;
		internal int mFrame;
		internal bool mDone;
	}
}
