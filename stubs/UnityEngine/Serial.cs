// Stand-in for Unity's serializer: field defaults, clone copies and JSON filling (Unity is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using LitJson;

namespace UnityEngine
{
	static class Serial
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>(), copied = new Dictionary<Type, FieldInfo[]>();

		internal static object Create(Type t) =>
			t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

		static bool Core(Type k) => k == typeof(object) || k == typeof(Object) || k == typeof(Component) || k == typeof(Behaviour)
			|| k == typeof(MonoBehaviour) || k == typeof(ScriptableObject) || k == typeof(GameObject) || k == typeof(Transform);
		static bool Stub(Type t) => t.Assembly == typeof(Object).Assembly;
		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		static bool Plain(Type t) => t.IsDefined(typeof(SerializableAttribute), false) && !t.IsPrimitive && !t.IsEnum && !t.IsAbstract
			&& !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && !Stub(t);
		static bool Elem(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || Stub(t) || Plain(t);
		static bool SerialType(Type t) => Elem(t) || t.IsArray && t.GetArrayRank() == 1 && Elem(t.GetElementType()) || IsList(t) && Elem(t.GetGenericArguments()[0]);
		static bool Serializes(FieldInfo f) => (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly;

		// Fields Unity would serialize: public or [SerializeField], of a serializable type, on the type and its bases.
		static FieldInfo[] Serialized(Type t)
		{
			if (serialized.TryGetValue(t, out var r)) return r;
			var l = new List<FieldInfo>();
			for (var k = t; k != null && !Core(k); k = k.BaseType)
				foreach (var f in k.GetFields(Declared)) if (Serializes(f) && SerialType(f.FieldType)) l.Add(f);
			return serialized[t] = l.ToArray();
		}

		// Fields a clone copies: a stand-in type's own state unless [NonSerialized], the serialized ones of game types.
		static FieldInfo[] Copied(Type t)
		{
			if (copied.TryGetValue(t, out var r)) return r;
			var l = new List<FieldInfo>();
			for (var k = t; k != null && !Core(k); k = k.BaseType)
				foreach (var f in k.GetFields(Declared)) if (Stub(k) ? !f.IsDefined(typeof(NonSerializedAttribute), false) : Serializes(f) && SerialType(f.FieldType)) l.Add(f);
			return copied[t] = l.ToArray();
		}

		internal static void Defaults(object o, int depth)
		{
			foreach (var f in Serialized(o.GetType()))
				if (f.GetValue(o) == null && Empty(f.FieldType, depth) is object v) f.SetValue(o, v);
		}

		static object Empty(Type t, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (IsList(t)) return Activator.CreateInstance(t);
			if (!Plain(t) || t.IsValueType || depth > 1) return null;
			var o = Create(t);
			Defaults(o, depth + 1);
			return o;
		}

		internal static void Copy(object from, object to, Dictionary<object, object> map)
		{
			foreach (var f in Copied(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map, 0));
			if (from is Behaviour b) ((Behaviour)to).mEnabled = b.mEnabled;
		}

		static object Remap(object v, Dictionary<object, object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map != null && map.TryGetValue(o, out var n) ? n : o;
				case string: return v;
				case Array a:
					var et = a.GetType().GetElementType();
					if (a.Rank != 1 || et.IsPrimitive || et.IsEnum || et.IsValueType && Stub(et)) return a.Clone();
					var na = Array.CreateInstance(et, a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map, depth), i);
					return na;
				case IList l when IsList(v.GetType()):
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (var e in l) nl.Add(Remap(e, map, depth));
					return nl;
			}
			var t = v.GetType();
			if (!Plain(t) || depth > 7) return v;
			var c = Create(t);
			foreach (var f in Serialized(t)) f.SetValue(c, Remap(f.GetValue(v), map, depth + 1));
			return c;
		}

		internal static void Fill(object o, JsonData j)
		{
			if (j == null || !j.IsObject) return;
			var t = o.GetType();
			foreach (var key in j.Keys)
			{
				FieldInfo field = null;
				// JSON keys match field names ignoring case, with an exact-case name winning, and
				// a key with no matching field falls back to a writable public property. Unity's
				// serializer matches field names exactly and never writes properties.
				for (var k = t; k != null && !Core(k) && field == null; k = k.BaseType)
					foreach (var f in k.GetFields(Declared))
						if (Serializes(f) && string.Equals(f.Name, key, StringComparison.OrdinalIgnoreCase) && (field == null || f.Name == key)) field = f;
				if (field != null) { field.SetValue(o, FromJson(j[key], field.FieldType)); continue; }
				var p = t.GetProperty(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
				if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0) p.SetValue(o, FromJson(j[key], p.PropertyType));
			}
		}

		static object FromJson(JsonData j, Type t)
		{
			if (j == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return j.IsString ? (string)j : j.ToJson();
			if (t.IsEnum) return j.IsString ? Enum.Parse(t, (string)j, true) : Enum.ToObject(t, Scalar(j));
			if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(Scalar(j), t, CultureInfo.InvariantCulture);
			if (t.IsArray || IsList(t))
			{
				var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var l = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
				if (j.IsArray) for (int i = 0; i < j.Count; i++) l.Add(FromJson(j[i], et));
				if (!t.IsArray) return l;
				var a = Array.CreateInstance(et, l.Count);
				l.CopyTo(a, 0);
				return a;
			}
			if (typeof(Object).IsAssignableFrom(t)) return j.IsString ? Resources.Load((string)j, t) : null;
			var o = typeof(ScriptableObject).IsAssignableFrom(t) ? ScriptableObject.New(t) : Create(t);
			Fill(o, j);
			return o;
		}

		static object Scalar(JsonData j) =>
			j.IsInt ? (int)j : j.IsLong ? (long)j : j.IsDouble ? (double)j : j.IsBoolean ? (bool)j : j.IsString ? (string)j : (object)0;
	}
}
