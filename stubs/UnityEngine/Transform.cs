// Stand-in for the Unity engine (UnityEngine): Transform (hierarchy, local and world position/rotation/scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		/// <summary>
		/// Only Self is defined here; Unity also has Space.World, which the other branch of
		/// Translate and Rotate serves.
		/// </summary>
		Self = 1
	}

	public partial class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = Vector3.one;

		public Vector3 localPosition
		{
			get { return lp; }
			set { lp = value; }
		}

		/// <summary>
		/// Write-only in this stub; Unity's localRotation can be read too.
		/// </summary>
		public Quaternion localRotation
		{
			set { lr = value; }
		}

		public Vector3 localScale
		{
			get { return ls; }
			set { ls = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return lr.eulerAngles; }
			set { lr = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return parentT == null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); }
		}

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}

		/// <summary>Moves this under another parent; with worldPositionStays the world position, rotation and scale stay as they were.</summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			for (Transform t = p; t != null; t = t.parentT)
				if (t == (object)this)
				{
					Debug.LogError("A transform cannot be made a child of itself or its children.");
					return;
				}
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (parentT != null)
				Engine.RemoveSame(parentT.children, this);
			parentT = p;
			if (p != null)
				p.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				ls = p == null ? ws : Vector3.Scale(ws, Inverse(p.lossyScale));
			}
			Engine.RefreshTree(go);
		}

		static Vector3 Inverse(Vector3 s)
		{
			return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);
		}

		public Transform root
		{
			get { return parentT == null ? this : parentT.root; }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>The child of that name, or the descendant at a path like "a/b".</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.children)
					if (child.go.objectName == part)
					{
						next = child;
						break;
					}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = lp + lr * Vector3.Scale(ls, p);
			return parentT == null ? local : parentT.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = parentT == null ? p : parentT.InverseTransformPoint(p);
			return Vector3.Scale(Inverse(ls), Quaternion.Inverse(lr) * (local - lp));
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self)
				lr = lr * q;
			else
				rotation = q * rotation;
		}

		public void Rotate(float x, float y, float z)
		{
			Rotate(new Vector3(x, y, z));
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
