// Stand-in for the Unity engine (UnityEngine): GameObject, an object of the scene with a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActive = true;
		internal bool mKeep;
		internal bool mPrefab;
		Transform mTransform;
		string mTag = "Untagged";

		public GameObject(string name)
		{
			mName = name;
			Engine.sObjects.Add(this);
			mTransform = (Transform)Engine.Create(this, typeof(Transform));
		}

		public Transform transform
		{
			get { return mTransform; }
		}

		public int layer { get; set; }

		public string tag
		{
			get { return mTag; }
			set { mTag = value; }
		}

		public bool activeSelf
		{
			get { return mActive; }
		}

		public bool activeInHierarchy
		{
			get { return mActive && !mPrefab && ((object)mTransform.mParent == null || mTransform.mParent.mGameObject.activeInHierarchy); }
		}

		// OnEnable/OnDisable (and a first Awake) go out at once to the objects whose activeInHierarchy changes.
		public void SetActive(bool value)
		{
			if (mActive == value)
				return;
			mActive = value;
			Engine.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (r.mType != null && (object)GetComponent(r.mType) == null)
					AddComponent(r.mType);
			}
			Component c = Engine.Create(this, componentType);
			Engine.Wake(c);
			return c;
		}

		// By an engine class's name, e.g. "Rigidbody".
		public Component AddComponent(string className)
		{
			return AddComponent(Type.GetType("UnityEngine." + className));
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents)
			{
				if (type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in mComponents)
			{
				if (c is T)
					found.Add((T)(object)c);
			}
			return found.ToArray();
		}

		// Self first, then the children depth-first; only active objects.
		public T GetComponentInChildren<T>()
		{
			return (T)(object)FindInChildren(this, typeof(T));
		}

		static Component FindInChildren(GameObject go, Type type)
		{
			if (!go.activeInHierarchy)
				return null;
			Component c = go.GetComponent(type);
			for (int i = 0; (object)c == null && i < go.mTransform.mChildren.Count; i++)
				c = FindInChildren(go.mTransform.mChildren[i].mGameObject, type);
			return c;
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public ParticleSystem particleSystem
		{
			get { return GetComponent<ParticleSystem>(); }
		}

		// Calls the method on every MonoBehaviour of this object that has it; no receiver is not an error here.
		public void SendMessage(string methodName, object value)
		{
			Engine.SendMessage(this, methodName, value);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			SendMessage(methodName, value);
		}

		// Active objects only, whole scene, by name.
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.sObjects)
			{
				if (!go.mDestroyed && go.mName == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.sObjects)
			{
				if (!go.mDestroyed && go.mTag == tag && go.activeInHierarchy)
					found.Add(go);
			}
			return found.ToArray();
		}
	}
}
