// Stand-in for the engine's Instantiate (the engine is not here): clones a GameObject with its children and
// its components' serialized field values; references to objects inside the cloned hierarchy point to the
// clones. Other objects (materials, sprites...) are copied member by member.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		const int MaxDepth = 10;

		internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if ((object)go == null && (object)comp == null)
			{
				Material mat = original as Material;
				Object copy = (object)mat != null ? new Material(mat) : original.CloneMembers();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject source = go ?? comp.m_GameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, map);
			foreach (KeyValuePair<Object, Object> kv in map)
			{
				Component sc = kv.Key as Component;
				if ((object)sc != null && !(sc is Transform)) CopyComponent(sc, (Component)kv.Value, map);
			}
			clone.name = source.name + "(Clone)";
			Transform t = clone.m_Transform;
			Transform st = source.m_Transform;
			if ((object)parent != null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			// With no position and no parent, the clone takes the source's local values as its
			// world ones; Unity keeps the source's world position, which differs when the source
			// has a parent.
			if (position.HasValue)
			{
				t.position = position.Value;
				t.rotation = rotation.Value;
			}
			else if ((object)parent != null && worldSpace)
			{
				// Only position and rotation are kept in world space here; world scale is not
				// adjusted for the new parent, unlike Unity.
				t.position = st.position;
				t.rotation = st.rotation;
			}
			Engine.UpdateActivation(clone);
			return (object)go != null ? (Object)clone : map[comp];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name, src.m_Transform is RectTransform, false);
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.isStatic = src.isStatic;
			map[src] = dst;
			Transform s = src.m_Transform, d = dst.m_Transform;
			d.m_LocalPosition = s.m_LocalPosition;
			d.m_LocalRotation = s.m_LocalRotation;
			d.m_LocalScale = s.m_LocalScale;
			RectTransform sr = s as RectTransform;
			if ((object)sr != null)
			{
				RectTransform dr = (RectTransform)d;
				dr.m_AnchorMin = sr.m_AnchorMin;
				dr.m_AnchorMax = sr.m_AnchorMax;
				dr.m_SizeDelta = sr.m_SizeDelta;
				dr.m_Pivot = sr.m_Pivot;
			}
			map[s] = d;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component nc = (Component)Engine.CreateInstance(c.GetType());
				nc.m_GameObject = dst;
				dst.m_Components.Add(nc);
				Behaviour b = nc as Behaviour;
				if ((object)b != null)
				{
					b.m_Enabled = ((Behaviour)c).m_Enabled;
					b.m_Callbacks = null;
				}
				map[c] = nc;
			}
			foreach (Transform child in s.m_Children)
			{
				GameObject cc = CloneTree(child.m_GameObject, map);
				cc.m_Transform.m_Parent = d;
				d.m_Children.Add(cc.m_Transform);
			}
			return dst;
		}

		static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
		{
			CopyFields(src, dst, map, 0);
			Behaviour b = dst as Behaviour;
			if ((object)b != null) Engine.PrepareClone(b);
		}

		static readonly object Skip = new object();

		static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		// The fields the engine would serialize: public or [SerializeField], not [NonSerialized], not static,
		// not readonly. The stand-ins' own types keep all their fields except [NonSerialized] ones.
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsLiteral) continue;
					if (!engine && (f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)))) continue;
					object v = CopyValue(f.GetValue(src), map, depth);
					if (v != Skip) f.SetValue(dst, v);
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object o = v as Object;
			if ((object)o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
			if (v is Delegate) return Skip;
			if (t.IsValueType) return v;
			if (depth >= MaxDepth) return Skip;
			Array a = v as Array;
			if (a != null)
			{
				// Multi-dimensional arrays are copied shallowly here; Unity does not serialize
				// such arrays, so it leaves them out of the copy.
				if (a.Rank != 1) return a.Clone();
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e = CopyValue(a.GetValue(i), map, depth + 1);
					if (e != Skip) na.SetValue(e, i);
				}
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)v;
				IList nl = (IList)Activator.CreateInstance(t, src.Count);
				foreach (object item in src)
				{
					object e = CopyValue(item, map, depth + 1);
					nl.Add(e == Skip ? null : e);
				}
				return nl;
			}
			if (t.IsSerializable && !(v is IEnumerable) && !t.IsAbstract)
			{
				object n = Engine.CreateInstance(t);
				CopyFields(v, n, map, depth + 1);
				return n;
			}
			return Skip;
		}
	}
}
