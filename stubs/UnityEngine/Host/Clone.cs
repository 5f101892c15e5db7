// Headless host of the Unity engine stand-in: Instantiate, a deep copy of a GameObject hierarchy with its references remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace HeadlessUnity {

	public static partial class Host {

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent) {
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null) {
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject result;
			bool wasAsset = buildingAsset;
			buildingAsset = false;
			building++;
			try {
				result = CopyObject(src, map);
				foreach (KeyValuePair<object, object> pair in map.ToArray())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			} finally {
				building--;
				buildingAsset = wasAsset;
			}
			pending.RemoveAll(c => map.ContainsValue(c));
			result.name = src.name + "(Clone)";
			if (parent != null) result.transform.SetParent(parent, false);
			if (position.HasValue) result.transform.position = position.Value;
			if (rotation.HasValue) result.transform.rotation = rotation.Value;
			foreach (GameObject g in result.Walk(true).ToArray())
				foreach (Component c in g.components.ToArray()) Wake(c);
			return (Object)map[original];
		}

		static GameObject CopyObject(GameObject src, Dictionary<object, object> map) {
			GameObject go = new GameObject(src.name);
			map[src] = go;
			map[src.transform] = go.transform;
			go.activeSelfFlag = src.activeSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			Transform t = go.transform, st = src.transform;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			RectTransform rt = (RectTransform)t, srt = (RectTransform)st;
			rt.anchorMin = srt.anchorMin; rt.anchorMax = srt.anchorMax; rt.pivot = srt.pivot; rt.sizeDelta = srt.sizeDelta;
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(go);
				go.components.Add(copy);
				Track(copy);
				if (c is Behaviour) ((Behaviour)copy).enabled = ((Behaviour)c).enabled;
				map[c] = copy;
			}
			foreach (Transform child in st.children) CopyObject(child.gameObject, map).transform.SetParent(t, false);
			return go;
		}

		/// <summary>Copies the fields a component declares below the engine's base classes, as Unity's serializer would.</summary>
		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map) {
			// Every instance field declared below the engine base types is copied, private and
			// NonSerialized ones included. Unity's Instantiate carries over only serialized fields
			// and leaves the rest at what the constructor and field initializers give.
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map) {
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum || v is Delegate) return v;
			object mapped;
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (v is Object) return v;
			Type type = v.GetType();
			if (v is Array) {
				Array a = (Array)v, copy = Array.CreateInstance(type.GetElementType(), a.Length);
				map[v] = copy;
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)Activator.CreateInstance(type);
				map[v] = list;
				foreach (object o in (IList)v) list.Add(CopyValue(o, map));
				return list;
			}
			if (type.IsSerializable && !type.IsValueType && type.Namespace != "System" && type.GetConstructor(Type.EmptyTypes) != null) {
				object copy = Activator.CreateInstance(type);
				map[v] = copy;
				CopyFields(v, copy, type, map);
				return copy;
			}
			return v;
		}
	}
}
