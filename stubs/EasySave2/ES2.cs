// Stand-in for the Easy Save 2 plug-in (a real binary tag store in the data folder), written from
// the game's calls. "NAME.sg?tag=TAG": file NAME.sg in persistentDataPath holds a count, then each
// tag's name and value bytes. A value is written by its declared type (see ES2Writer.WriteValue).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

public static class ES2
{
	public static void Save<T>(T value, string identifier)
	{
		string path, tag = Parse(identifier, out path);
		var tags = File.Exists(path) ? ReadTags(path) : new Dictionary<string, byte[]>();
		var stream = new MemoryStream();
		new ES2Writer { writer = new BinaryWriter(stream) }.WriteValue(value, typeof(T));
		tags[tag] = stream.ToArray();
		using (var writer = new BinaryWriter(File.Create(path)))
		{
			writer.Write(tags.Count);
			foreach (var pair in tags)
			{
				writer.Write(pair.Key);
				writer.Write(pair.Value.Length);
				writer.Write(pair.Value);
			}
		}
	}

	public static T Load<T>(string identifier)
	{
		string path, tag = Parse(identifier, out path);
		byte[] bytes;
		if (!File.Exists(path)) throw new FileNotFoundException("ES2: no save file " + path);
		if (!ReadTags(path).TryGetValue(tag, out bytes)) throw new KeyNotFoundException("ES2: no tag " + tag + " in " + path);
		return (T)new ES2Reader { reader = new BinaryReader(new MemoryStream(bytes)) }.ReadValue(typeof(T));
	}

	public static T[] LoadArray<T>(string identifier) { return Load<T[]>(identifier); }

	public static List<T> LoadList<T>(string identifier) { return Load<List<T>>(identifier); }

	public static Dictionary<K, V> LoadDictionary<K, V>(string identifier) { return Load<Dictionary<K, V>>(identifier); }

	public static bool Exists(string identifier)
	{
		string path, tag = Parse(identifier, out path);
		return File.Exists(path) && (tag == "" || ReadTags(path).ContainsKey(tag));
	}

	// Gives the file's path; returns the tag, or "" if there is none.
	static string Parse(string identifier, out string path)
	{
		int q = identifier.IndexOf("?tag=");
		path = Path.Combine(UnityEngine.Application.persistentDataPath, q < 0 ? identifier : identifier.Remove(q));
		return q < 0 ? "" : identifier.Substring(q + 5);
	}

	static Dictionary<string, byte[]> ReadTags(string path)
	{
		var tags = new Dictionary<string, byte[]>();
		using (var reader = new BinaryReader(File.OpenRead(path)))
			for (int n = reader.ReadInt32(); n > 0; n--)
				tags.Add(reader.ReadString(), reader.ReadBytes(reader.ReadInt32()));
		return tags;
	}

	internal static IEnumerable<FieldInfo> Fields(Type type)
	{
		return type.GetFields(BindingFlags.Public | BindingFlags.Instance).OrderBy(f => f.MetadataToken);
	}
}

public abstract class ES2Type
{
	internal static readonly Dictionary<Type, ES2Type> types =
		new ES2Type[] { new ES2_float(), new ES2_AudioClip() }.ToDictionary(t => t.type);
	public int key;
	readonly Type type;

	public ES2Type(Type type) { this.type = type; }

	public abstract void Write(object data, ES2Writer writer);

	public abstract object Read(ES2Reader reader);
}

public sealed class ES2_float : ES2Type
{
	public ES2_float() : base(typeof(float)) { key = 1; }

	public override void Write(object data, ES2Writer writer) { writer.writer.Write((float)data); }

	public override object Read(ES2Reader reader) { return reader.reader.ReadSingle(); }
}

public class ES2Writer
{
	public BinaryWriter writer;

	public void Write<T>(T[] array)
	{
		writer.Write(array.Length);
		foreach (T item in array) WriteValue(item, typeof(T));
	}

	// A registered ES2Type if one fits; int, long, bool, string as such; a Sprite by name; arrays,
	// lists, dictionaries as a count and items; else public fields. A flag byte precedes references.
	internal void WriteValue(object value, Type type)
	{
		ES2Type es2Type;
		Type[] args = type.IsArray ? new[] { type.GetElementType() } : type.GetGenericArguments();
		if (!type.IsValueType)
		{
			writer.Write(value != null);
			if (value == null) return;
		}
		if (ES2Type.types.TryGetValue(type, out es2Type)) es2Type.Write(value, this);
		else if (value is int) writer.Write((int)value);
		else if (value is long) writer.Write((long)value);
		else if (value is bool) writer.Write((bool)value);
		else if (value is string) writer.Write((string)value);
		else if (value is UnityEngine.Sprite) writer.Write(((UnityEngine.Sprite)value).name ?? "");
		else if (value is ICollection)
		{
			writer.Write(((ICollection)value).Count);
			if (value is IList)
				foreach (object item in (IList)value) WriteValue(item, args[0]);
			else foreach (DictionaryEntry entry in (IDictionary)value)
			{
				WriteValue(entry.Key, args[0]);
				WriteValue(entry.Value, args[1]);
			}
		}
		else foreach (FieldInfo field in ES2.Fields(type)) WriteValue(field.GetValue(value), field.FieldType);
	}
}

public class ES2Reader
{
	public BinaryReader reader;

	public T[] ReadArray<T>(ES2Type type)
	{
		var array = new T[reader.ReadInt32()];
		for (int i = 0; i < array.Length; i++) array[i] = (T)type.Read(this);
		return array;
	}

	internal object ReadValue(Type type)
	{
		ES2Type es2Type;
		if (!type.IsValueType && !reader.ReadBoolean()) return null;
		if (ES2Type.types.TryGetValue(type, out es2Type)) return es2Type.Read(this);
		if (type == typeof(int)) return reader.ReadInt32();
		if (type == typeof(long)) return reader.ReadInt64();
		if (type == typeof(bool)) return reader.ReadBoolean();
		if (type == typeof(string)) return reader.ReadString();
		if (type == typeof(UnityEngine.Sprite)) return new UnityEngine.Sprite { name = reader.ReadString() };
		Type[] args = type.IsArray ? new[] { type.GetElementType() } : type.GetGenericArguments();
		object value = type.IsArray ? Array.CreateInstance(args[0], reader.ReadInt32()) : Activator.CreateInstance(type);
		var list = value as IList;
		if (value is ICollection)
			for (int i = 0, n = type.IsArray ? list.Count : reader.ReadInt32(); i < n; i++)
			{
				if (type.IsArray) list[i] = ReadValue(args[0]);
				else if (list != null) list.Add(ReadValue(args[0]));
				else ((IDictionary)value).Add(ReadValue(args[0]), ReadValue(args[1]));
			}
		else foreach (FieldInfo field in ES2.Fields(type)) field.SetValue(value, ReadValue(field.FieldType));
		return value;
	}
}
