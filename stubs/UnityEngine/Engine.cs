// Stand-in for the Unity engine (UnityEngine): its inner loop, internal to the stand-in.
// Messages, activation, destroy, copies, coroutines, Invoke and levels; the game reaches them through
// Object/GameObject/MonoBehaviour, a host through EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		class InvokeCall
		{
			public MonoBehaviour mTarget;
			public string mMethod;
			public double mDue;
		}

		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		static readonly List<Object> sToDestroy = new List<Object>();
		static readonly List<KeyValuePair<Object, double>> sTimedDestroy = new List<KeyValuePair<Object, double>>();
		static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		static readonly List<InvokeCall> sInvokes = new List<InvokeCall>();
		static readonly Dictionary<(Type, string, int), MethodInfo> sMethods = new Dictionary<(Type, string, int), MethodInfo>();
		static List<MonoBehaviour> sBuilt;
		internal static int sPendingLevel = -1;
		internal static int sFrame;
		static double sTime;

		// ---- messages ----

		// The first method of that name on the class chain (private ones too), preferring the given parameter count.
		static MethodInfo FindMethod(Type type, string name, int args)
		{
			MethodInfo found;
			if (sMethods.TryGetValue((type, name, args), out found))
				return found;
			MethodInfo other = null;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Members))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					int n = m.GetParameters().Length;
					if (n == args)
					{
						found = m;
						break;
					}
					if (n <= 1 && other == null)
						other = m;
				}
			}
			found = found ?? other;
			sMethods[(type, name, args)] = found;
			return found;
		}

		// Exceptions from a script are logged, like Unity, so one faulty script does not stop the frame.
		static void Call(MonoBehaviour b, MethodInfo m, object arg)
		{
			try
			{
				m.Invoke(b, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
		}

		static void Send(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 0);
			if (m != null)
				Call(b, m, null);
		}

		static void Send(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 1);
			if (m != null)
				Call(b, m, arg);
		}

		// No receiver: silently ignored.
		internal static void SendMessage(GameObject go, string name, object value)
		{
			foreach (Component c in go.mComponents.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.mDestroyed)
				{
					MethodInfo m = FindMethod(b.GetType(), name, value == null ? 0 : 1);
					if (m != null)
						Call(b, m, value);
				}
			}
		}

		// ---- components and activation ----

		// Attached without any message; pending (no Awake yet) while a level is being built.
		internal static Component Create(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = go;
			go.mComponents.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				sBehaviours.Add(b);
				if (sBuilt != null)
				{
					b.mPending = true;
					sBuilt.Add(b);
				}
			}
			return c;
		}

		internal static void Wake(Component c)
		{
			Refresh(c as MonoBehaviour);
		}

		// Brings a behaviour in line with its object's state: Awake on first activation, then OnEnable/OnDisable.
		internal static void Refresh(MonoBehaviour b)
		{
			if (b == null || b.mPending || (object)b.mGameObject == null)
				return;
			if (!b.mGameObject.activeInHierarchy)
			{
				StopCoroutines(b);
				if (b.mEnabledSent)
				{
					b.mEnabledSent = false;
					Send(b, "OnDisable");
				}
				return;
			}
			if (!b.mAwoken)
			{
				b.mAwoken = true;
				Send(b, "Awake");
				if (b.mDestroyed || !b.mGameObject.activeInHierarchy)
					return;
			}
			if (b.mEnabled && !b.mEnabledSent)
			{
				b.mEnabledSent = true;
				Send(b, "OnEnable");
			}
			else if (!b.mEnabled && b.mEnabledSent)
			{
				b.mEnabledSent = false;
				Send(b, "OnDisable");
			}
		}

		internal static void RefreshTree(GameObject go)
		{
			foreach (Component c in go.mComponents.ToArray())
				Refresh(c as MonoBehaviour);
			foreach (Transform t in go.transform.mChildren.ToArray())
				RefreshTree(t.mGameObject);
		}

		// ---- destroy ----

		internal static void Destroy(Object obj, float delay)
		{
			if (!obj)
				return;
			if (delay > 0f)
				sTimedDestroy.Add(new KeyValuePair<Object, double>(obj, sTime + delay));
			else
				sToDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj)
				return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				Kill(go);
				Transform p = go.transform.mParent;
				if ((object)p != null)
					p.mChildren.Remove(go.transform);
			}
			else if (c is Transform)
				Debug.LogError("Destroying a Transform is not allowed: " + c.name);
			else if (c != null)
			{
				Kill(c);
				if ((object)c.mGameObject != null)
					c.mGameObject.mComponents.Remove(c);
			}
			else
				obj.mDestroyed = true;
		}

		static void Kill(GameObject go)
		{
			foreach (Component c in go.mComponents.ToArray())
				Kill(c);
			foreach (Transform t in go.transform.mChildren.ToArray())
				Kill(t.mGameObject);
			go.mDestroyed = true;
		}

		static void Kill(Component c)
		{
			if (c.mDestroyed)
				return;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				StopCoroutines(b);
				if (b.mEnabledSent)
				{
					b.mEnabledSent = false;
					Send(b, "OnDisable");
				}
				if (b.mAwoken)
					Send(b, "OnDestroy");
			}
			c.mDestroyed = true;
		}

		// ---- copies ----

		// A deep copy of the game object with its children and components; references to objects inside the copied
		// hierarchy point to their copies. Script fields copied as Unity serializes them (public ones).
		internal static Object Clone(Object original)
		{
			GameObject go = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> made = new List<Component>();
			GameObject copy = CopyTree(go, null, map, made);
			copy.mName = go.mName + "(Clone)";
			List<Component> copies = new List<Component>();
			foreach (Component c in made)
			{
				Component n = (Component)map[c];
				CopyFields(c, n, map);
				copies.Add(n);
			}
			foreach (Component n in copies)
				Wake(n);
			return copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject g = new GameObject(src.mName);
			g.tag = src.tag;
			g.layer = src.layer;
			g.mActive = src.mActive;
			Transform s = src.transform, t = g.transform;
			map[src] = g;
			map[s] = t;
			t.mPos = s.mPos;
			t.mRot = s.mRot;
			t.mScale = s.mScale;
			if (parent != null)
			{
				t.mParent = parent;
				parent.mChildren.Add(t);
			}
			foreach (Component c in src.mComponents)
			{
				if (c is Transform)
					continue;
				Component n = Create(g, c.GetType());
				if (c is Behaviour)
					((Behaviour)n).mEnabled = ((Behaviour)c).mEnabled;
				map[c] = n;
				made.Add(c);
			}
			foreach (Transform child in s.mChildren)
				CopyTree(child.mGameObject, t, map, made);
			return g;
		}

		// Engine types keep all their state; scripts keep what Unity serializes.
		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool engine = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(Members))
				{
					if (!engine && !f.IsPublic)
						continue;
					if (Copyable(f.FieldType))
						f.SetValue(to, Copy(f.GetValue(from), map));
				}
			}
		}

		static bool Copyable(Type t)
		{
			if (typeof(Delegate).IsAssignableFrom(t))
				return false;
			if (t.IsArray)
				return Copyable(t.GetElementType());
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);
		}

		static object Copy(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType)
				return v;
			Object o = v as Object;
			if (o != null)
			{
				Object m;
				return map.TryGetValue(o, out m) ? m : o;
			}
			Array a = (Array)v;
			Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
			for (int i = 0; i < a.Length; i++)
				n.SetValue(Copy(a.GetValue(i), map), i);
			return n;
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.mOwner = owner;
			c.mRoutine = routine;
			sCoroutines.Add(c);
			Resume(c);
			return c;
		}

		static void Resume(Coroutine c)
		{
			bool more;
			try
			{
				more = c.mRoutine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				more = false;
			}
			if (!more)
			{
				// A routine waiting on this one goes on in the same frame, like Unity.
				c.mDone = true;
				foreach (Coroutine w in sCoroutines.ToArray())
				{
					if (!w.mDone && ReferenceEquals(w.mWait, c))
						Resume(w);
				}
				return;
			}
			c.mWait = c.mRoutine.Current;
			c.mFrame = sFrame;
		}

		// null or any other value (src yields (object)0.1f) means the next frame, like Unity.
		static bool Ready(Coroutine c)
		{
			if (c.mWait is Coroutine)
				return ((Coroutine)c.mWait).mDone;
			if (c.mWait is WWW)
				return ((WWW)c.mWait).isDone;
			return sFrame > c.mFrame;
		}

		static void StopCoroutines(MonoBehaviour b)
		{
			foreach (Coroutine c in sCoroutines)
			{
				if (ReferenceEquals(c.mOwner, b))
					c.mDone = true;
			}
		}

		internal static void Invoke(MonoBehaviour b, string method, float delay)
		{
			sInvokes.Add(new InvokeCall { mTarget = b, mMethod = method, mDue = sTime + delay });
		}

		// ---- frame loop and levels ----

		static bool Runs(MonoBehaviour b)
		{
			return !b.mDestroyed && b.mEnabledSent;
		}

		internal static void Frame(float deltaTime)
		{
			sFrame++;
			sTime += deltaTime;
			Time.deltaTime = deltaTime;
			MonoBehaviour[] all = sBehaviours.ToArray();
			foreach (MonoBehaviour b in all)
			{
				if (Runs(b) && !b.mStarted)
				{
					b.mStarted = true;
					Send(b, "Start");
				}
			}
			foreach (MonoBehaviour b in all)
			{
				if (Runs(b) && b.mStarted)
					Send(b, "Update");
			}
			foreach (Coroutine c in sCoroutines.ToArray())
			{
				if (!c.mDone && Ready(c))
					Resume(c);
			}
			sCoroutines.RemoveAll(c => c.mDone);
			foreach (InvokeCall call in sInvokes.ToArray())
			{
				if (call.mDue > sTime)
					continue;
				sInvokes.Remove(call);
				if (call.mTarget.mDestroyed)
					continue;
				MethodInfo m = FindMethod(call.mTarget.GetType(), call.mMethod, 0);
				if (m == null)
					Debug.LogError("Trying to Invoke method: " + call.mTarget.GetType().Name + "." + call.mMethod + " couldn't be called.");
				else
					Call(call.mTarget, m, null);
			}
			foreach (MonoBehaviour b in sBehaviours.ToArray())
			{
				if (Runs(b) && b.mStarted)
					Send(b, "LateUpdate");
			}
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, double> p in sTimedDestroy.ToArray())
			{
				if (p.Value <= sTime)
				{
					sTimedDestroy.Remove(p);
					sToDestroy.Add(p.Key);
				}
			}
			while (sToDestroy.Count > 0)
			{
				Object o = sToDestroy[0];
				sToDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			if (sPendingLevel >= 0)
			{
				int level = sPendingLevel;
				sPendingLevel = -1;
				foreach (GameObject go in sObjects.ToArray())
				{
					if (!go.mDestroyed && (object)go.transform.mParent == null && !go.mKeep)
						DestroyNow(go);
				}
				Application.sLoadedLevel = level;
				Debug.Log("Loading level " + level);
				Build(level);
				foreach (MonoBehaviour b in sBehaviours.ToArray())
				{
					if (!b.mDestroyed)
						Send(b, "OnLevelWasLoaded", level);
				}
			}
			sObjects.RemoveAll(go => go.mDestroyed);
			sBehaviours.RemoveAll(b => b.mDestroyed);
		}

		// Like a scene load: the builder's objects get Awake then OnEnable after it returns, in creation order.
		internal static void Build(int level)
		{
			List<MonoBehaviour> built = new List<MonoBehaviour>();
			sBuilt = built;
			try
			{
				if (EngineHost.LevelBuilder != null)
					EngineHost.LevelBuilder(level);
			}
			finally
			{
				sBuilt = null;
				foreach (MonoBehaviour b in built)
					b.mPending = false;
			}
			foreach (MonoBehaviour b in built)
				Refresh(b);
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour b in sBehaviours.ToArray())
			{
				if (!b.mDestroyed && b.mAwoken)
					Send(b, "OnApplicationQuit");
			}
			foreach (GameObject go in sObjects.ToArray())
			{
				if (!go.mDestroyed && (object)go.transform.mParent == null)
					DestroyNow(go);
			}
			sObjects.Clear();
			sBehaviours.Clear();
			sToDestroy.Clear();
			sTimedDestroy.Clear();
			sCoroutines.Clear();
			sInvokes.Clear();
			sBuilt = null;
			sPendingLevel = -1;
			sFrame = 0;
			sTime = 0;
			Time.deltaTime = 0f;
			Application.sLoadedLevel = 0;
			Application.sQuitRequested = false;
			Application.sPlatform = RuntimePlatform.LinuxPlayer;
			Input.SetTouches();
			Input.acceleration = Vector3.zero;
			lock (PlayerPrefs.sLock)
				PlayerPrefs.sValues = null;
		}
	}
}
