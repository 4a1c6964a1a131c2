// Stand-in for Object.Instantiate (part of the engine stand-in): clones a whole hierarchy with
// every component, copies their serialized fields (all fields of the stand-ins' own components), and points references inside the original
// hierarchy at the copies, as Unity's Instantiate does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Copies a hierarchy in two passes: CloneTree builds each object with empty components and
	/// maps every original to its copy by reference, then CopyFields fills the components, so
	/// references into the hierarchy land on the copies, and only then are the host's messages
	/// sent.
	/// </summary>
	static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component != null ? ((Component)original).gameObject : null);
			if (source == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<Object, Object>(), 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(new ReferenceComparer());
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = position ?? source.transform.position;
			clone.transform.localRotation = rotation ?? source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map, 0);
			// Messages go out once the whole copy stands, as the engine does.
			foreach (GameObject go in map.Values.OfType<GameObject>().ToArray())
			{
				Host.Register(go);
				foreach (Component c in go.components.Skip(1)) Host.ComponentAdded(c, false);
			}
			if (clone.activeInHierarchy) Host.ActivationChanged(clone, false);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, false);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfFlag = source.activeSelfFlag;
			map[source] = go;
			map[source.transform] = go.transform;
			Transform t = go.transform;
			if (parent != null) t.ParentQuietly(parent);
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip(1))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObjectRef = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, t, map);
			return go;
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (t.Assembly == typeof(Object).Assembly
						? !f.IsAssembly && !f.IsInitOnly
						: Serializer.IsSerialized(f))
						yield return f;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || depth > 7) return v;
			Object o = v as Object;
			if (o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)v, copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) list.Add(CopyValue(e, map, depth + 1));
				return list;
			}
			if (Serializer.IsSerializableClass(t))
			{
				object copy = Activator.CreateInstance(t, true);
				CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			return v;
		}

		class ReferenceComparer : IEqualityComparer<Object>
		{
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}
	}
}
