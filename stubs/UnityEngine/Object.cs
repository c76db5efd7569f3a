// Stand-in for the game engine (UnityEngine): objects, components and the scene hierarchy. No
// renderer; only the members the project calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool mDestroyed;
		string mName;

		public virtual string name { get { return mName; } set { mName = value; } }

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.mDestroyed;
			bool bNull = (object)b == null || b.mDestroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
				Engine.sDestroyQueue.Add(obj);
		}

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied here, and any other Object throws an invalid cast,
			// whereas Unity clones it.
			return Engine.Copy((GameObject)original);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mLive;
		bool mActive = true;
		readonly Transform mTransform;

		public GameObject(string name)
		{
			this.name = name;
			mTransform = new Transform(this);
			mLive = !Engine.MakingPrefabs;
			if (mLive)
				Engine.sObjects.Add(this);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActive; } }
		public bool activeInHierarchy { get { return mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { mActive = value; }

		public T AddComponent<T>() where T : Component
		{
			var c = (T)Activator.CreateInstance(typeof(T), true);
			Attach(c);
			if (mLive)
				Engine.Send(c, "Awake");
			return c;
		}

		internal void Attach(Component c)
		{
			c.mGameObject = this;
			mComponents.Add(c);
			if (mLive)
				Engine.sComponents.Add(c);
		}

		public T GetComponent<T>()
		{
			return mComponents.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return mComponents.OfType<T>().ToArray();
		}

		/// <summary>Itself and its active children, depth first.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found)
		{
			found.AddRange(mComponents.OfType<T>());
			foreach (var child in transform.mChildren)
				if (child.gameObject.activeSelf)
					child.gameObject.Collect(found);
		}

		/// <summary>A name, or a "Parent/Child" path; live, active objects only.</summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			foreach (var go in Engine.sObjects)
			{
				if (go.mDestroyed || !go.activeInHierarchy)
					continue;
				Transform t = go.transform;
				int i = names.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == names[i])
				{
					t = t.parent;
					i--;
				}
				if (i < 0)
					return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the named IEnumerator method up to its first yield, then a step a frame.</summary>
		public void StartCoroutine(string methodName)
		{
			var routine = (System.Collections.IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null);
			if (routine.MoveNext())
				Engine.sCoroutines.Add((this, routine));
		}
	}

	/// <summary>World position is the parent's position plus the local one; rotations don't compose.</summary>
	public class Transform : Component
	{
		internal readonly List<Transform> mChildren = new List<Transform>();
		Transform mParent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		internal Transform(GameObject go) { mGameObject = go; }

		public Transform parent
		{
			get { return mParent; }
			set
			{
				// Setting the parent keeps the local position here, so the world position moves
				// with the new parent. Unity keeps the world position.
				if (mParent != null)
					mParent.mChildren.Remove(this);
				mParent = value;
				if (value != null)
					value.mChildren.Add(this);
			}
		}

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}

		public Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }
		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild(int index) { return mChildren[index]; }
		public Transform FindChild(string name) { return mChildren.FirstOrDefault(c => c.gameObject.name == name); }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Matrix4x4 localToWorldMatrix { get { return new Matrix4x4(position, rotation, lossyScale); } }
	}
}
