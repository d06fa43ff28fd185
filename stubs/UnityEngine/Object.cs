// Stand-in for the Unity engine (UnityEngine): Object, the base of every engine object, with Unity's null rules.
using System;

namespace UnityEngine
{
	public class Object
	{
		internal bool mDestroyed;
		internal string mName = "";

		public string name
		{
			get
			{
				Component c = this as Component;
				return c != null && (object)c.mGameObject != null ? c.mGameObject.mName : mName;
			}
			set
			{
				Component c = this as Component;
				if (c != null && (object)c.mGameObject != null)
					c.mGameObject.mName = value;
				else
					mName = value;
			}
		}

		// A destroyed object counts as null, like in Unity.
		static bool Alive(Object o)
		{
			return (object)o != null && !o.mDestroyed;
		}

		public static implicit operator bool(Object o)
		{
			return Alive(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			if (!la || !lb)
				return la == lb;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return (other == null || other is Object) && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Clone(original);
		}

		// Deferred to the end of the frame, like Unity.
		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj, -1f);
		}

		public static void Destroy(Object obj, float t)
		{
			Engine.Destroy(obj, t);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
				go = ((Component)target).mGameObject;
			if ((object)go != null)
				go.transform.Root().mGameObject.mKeep = true;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	// AddComponent adds the required component first, like Unity.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type mType;

		public RequireComponent(Type requiredComponent)
		{
			mType = requiredComponent;
		}
	}
}
