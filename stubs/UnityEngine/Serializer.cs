// Stand-in for Unity's serializer rules (not Unity): which fields are serialized (public or [SerializeField], not
// [NonSerialized], of a serializable type), the defaults applied on AddComponent (null array/List -> empty, null
// [Serializable] class -> new instance, null string -> ""), and the field copy done by Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serializer
	{
		static readonly Assembly engineAssembly = typeof(Object).Assembly;
		static Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		static bool IsUnityStruct(Type t) { return t.IsValueType && t.Assembly == engineAssembly; }
		internal static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
		internal static bool IsSerializableClass(Type t)
		{
			return !t.IsAbstract && !t.IsInterface && !t.IsPrimitive && t.IsSerializable && !typeof(Object).IsAssignableFrom(t)
				&& !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System")) && !t.IsEnum && !t.IsArray;
		}
		static bool IsPlain(Type t) { return t.IsPrimitive || t.IsEnum || t == typeof(string); }
		internal static bool CanSerialize(Type t, bool inCollection)
		{
			if (IsPlain(t) || IsUnityStruct(t) || typeof(Object).IsAssignableFrom(t) || IsSerializableClass(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t)) return true;
			if (inCollection) return false;
			if (t.IsArray) return t.GetArrayRank() == 1 && CanSerialize(t.GetElementType(), true);
			if (IsList(t)) return CanSerialize(t.GetGenericArguments()[0], true);
			return false;
		}

		/// Unity's serialized fields of a type, base classes first.
		internal static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] r;
			lock (fieldCache)
			{
				if (fieldCache.TryGetValue(type, out r)) return r;
				var list = new List<FieldInfo>();
				var chain = new List<Type>();
				for (var t = type; t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
				foreach (var t in chain)
				{
					bool engine = t.Assembly == engineAssembly;
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
						if (engine ? typeof(Delegate).IsAssignableFrom(f.FieldType) : !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !CanSerialize(f.FieldType, false)) continue;
						list.Add(f);
					}
				}
				r = list.ToArray();
				fieldCache[type] = r;
				return r;
			}
		}

		internal static void ApplyDefaults(object obj) { ApplyDefaults(obj, 0); }
		static void ApplyDefaults(object obj, int depth)
		{
			if (obj.GetType().Assembly == engineAssembly || depth > 7) return;
			foreach (var f in Fields(obj.GetType()))
			{
				if (f.GetValue(obj) != null) continue;
				object v = NewDefault(f.FieldType, depth);
				if (v != null) f.SetValue(obj, v);
			}
		}
		static object NewDefault(Type t, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (IsList(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t)) return Activator.CreateInstance(t);
			if (IsSerializableClass(t) && !t.IsValueType && depth < 7 && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				object o = Activator.CreateInstance(t, true);
				ApplyDefaults(o, depth + 1);
				return o;
			}
			return null;
		}

		/// Instantiate: copies the serialized fields of src into dst; references to copied objects go to the copies.
		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (var f in Fields(src.GetType()))
			{
				bool ok;
				object v = Copy(f.GetValue(src), f.FieldType, map, 0, out ok);
				if (ok) f.SetValue(dst, v);
			}
		}

		static object Copy(object v, Type declared, Dictionary<Object, Object> map, int depth, out bool ok)
		{
			ok = true;
			if (v == null) return null;
			Type t = v.GetType();
			var o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			if (IsPlain(t) || (t.IsValueType && !IsSerializableClass(t))) return v;
			// The copy gets a new empty event, unlike Unity's Instantiate, which keeps the
			// listeners set in the inspector (persistent calls), though not those added with
			// AddListener.
			if (v is Events.UnityEventBase) return Activator.CreateInstance(t);
			if (t.IsArray)
			{
				var a = (Array)v;
				var r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), t.GetElementType(), map, depth, out ok), i);
				ok = true;
				return r;
			}
			if (IsList(t))
			{
				var r = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) r.Add(Copy(e, t.GetGenericArguments()[0], map, depth, out ok));
				ok = true;
				return r;
			}
			if (IsSerializableClass(t) && depth < 10)
			{
				object r = t.IsValueType ? v : Activator.CreateInstance(t, true);
				foreach (var f in Fields(t))
				{
					bool fok;
					object fv = Copy(f.GetValue(v), f.FieldType, map, depth + 1, out fok);
					if (fok) f.SetValue(r, fv);
				}
				return r;
			}
			ok = false;
			return null;
		}
	}
}
