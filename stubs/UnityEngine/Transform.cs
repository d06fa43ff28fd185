// Stand-in for the Unity engine (UnityEngine): Transform, the hierarchy and a position/rotation/scale chain.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();
		internal Vector3 mPos = Vector3.zero;
		internal Quaternion mRot = Quaternion.identity;
		internal Vector3 mScale = Vector3.one;

		public Vector3 localPosition
		{
			get { return mPos; }
			set { mPos = value; }
		}

		// Normalized when set, like Unity (src assigns a raw (0,180,0,0)).
		public Quaternion localRotation
		{
			get { return mRot; }
			set { mRot = value.Normalized(); }
		}

		public Vector3 localScale
		{
			get { return mScale; }
			set { mScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return mRot.eulerAngles; }
			set { mRot = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 position
		{
			get { return (object)mParent == null ? mPos : mParent.TransformPoint(mPos); }
			set { mPos = (object)mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		internal Quaternion Rotation()
		{
			return (object)mParent == null ? mRot : mParent.Rotation() * mRot;
		}

		internal Vector3 LossyScale()
		{
			return (object)mParent == null ? mScale : Mul(mParent.LossyScale(), mScale);
		}

		internal Transform Root()
		{
			return (object)mParent == null ? this : mParent.Root();
		}

		// Moves it in the hierarchy keeping its world position, rotation and scale, like Unity.
		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (ReferenceEquals(value, mParent))
					return;
				for (Transform t = value; (object)t != null; t = t.mParent)
				{
					if (ReferenceEquals(t, this))
					{
						Debug.LogError("Cannot make a transform its own descendant: " + name);
						return;
					}
				}
				Vector3 wp = position;
				Quaternion wr = Rotation();
				Vector3 ws = LossyScale();
				if ((object)mParent != null)
					mParent.mChildren.Remove(this);
				mParent = value;
				if ((object)value != null)
				{
					value.mChildren.Add(this);
					wr = Quaternion.Inverse(value.Rotation()) * wr;
					ws = Div(ws, value.LossyScale());
					wp = value.InverseTransformPoint(wp);
				}
				mPos = wp;
				mRot = wr;
				mScale = ws;
				Engine.RefreshTree(mGameObject);
			}
		}

		public int childCount
		{
			get { return mChildren.Count; }
		}

		public Transform GetChild(int index)
		{
			return mChildren[index];
		}

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < mChildren.Count; i++)
				yield return mChildren[i];
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			mRot = (mRot * Quaternion.Euler(xAngle, yAngle, zAngle)).Normalized();
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = mRot * Mul(mScale, p) + mPos;
			return (object)mParent == null ? v : mParent.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if ((object)mParent != null)
				p = mParent.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(mRot) * (p - mPos), mScale);
		}

		static Vector3 Mul(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		static Vector3 Div(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}
	}
}
