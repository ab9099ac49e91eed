// Stand-in for UnityEngine.Object (the engine is not here): the base of every engine object, with the
// engine's null semantics (a destroyed object compares equal to null), Instantiate, Destroy and Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSaveInEditor = 4,
		NotEditable = 8,
		DontSaveInBuild = 16,
		DontUnloadUnusedAsset = 32,
		DontSave = 52,
		HideAndDontSave = 61
	}

	public class Object
	{
		static int nextInstanceId = 1;

		[NonSerialized]
		internal int m_InstanceID;
		[NonSerialized]
		internal bool m_Destroyed;
		[NonSerialized]
		string m_Name = "";
		[NonSerialized]
		public HideFlags hideFlags;

		public Object()
		{
			m_InstanceID = nextInstanceId++;
		}

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public int GetInstanceID() { return m_InstanceID; }

		internal bool IsAlive { get { return !m_Destroyed; } }

		static bool CompareBaseObjects(Object a, Object b)
		{
			bool aNull = (object)a == null;
			bool bNull = (object)b == null;
			if (aNull && bNull) return true;
			if (bNull) return a.m_Destroyed;
			if (aNull) return b.m_Destroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
		public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }
		public static implicit operator bool(Object exists) { return (object)exists != null && !exists.m_Destroyed; }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return CompareBaseObjects(this, other as Object);
		}

		public override int GetHashCode() { return m_InstanceID; }

		internal Object CloneMembers()
		{
			Object o = (Object)MemberwiseClone();
			o.m_InstanceID = nextInstanceId++;
			o.m_Destroyed = false;
			return o;
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// ---- Instantiate ----

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, null, null); }
		public static Object Instantiate(Object original, Transform parent) { return Cloner.Clone(original, parent, false, null, null); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Cloner.Clone(original, parent, instantiateInWorldSpace, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, true, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Cloner.Clone(original, parent, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Clone(original, parent, worldPositionStays, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, null, true, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, true, position, rotation); }

		// ---- Destroy ----

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			Engine.ScheduleDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		/// <summary>
		/// allowDestroyingAssets is ignored in this stub, which destroys any object at once; Unity
		/// refuses to destroy an asset unless the argument is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (!obj) return;
			Engine.DestroyNow(obj);
		}
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null)
			{
				Component c = target as Component;
				if ((object)c != null) go = c.gameObject;
			}
			if (go) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		// ---- Find ----

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in Engine.FindObjects(typeof(T), false)) list.Add((T)o);
			return list.ToArray();
		}
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.FindObjects(type, true)) return o;
			return null;
		}
		// The array is of the asked type, as the engine's is: callers cast it ("as Danger[]").
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>(Engine.FindObjects(type, false));
			Object[] array = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(array);
			return array;
		}
	}
}
