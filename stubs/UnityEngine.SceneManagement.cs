// Stand-in for Unity's SceneManager, PlayerPrefs and JsonUtility: scenes that the host registers by
// name, preferences kept in a file under persistentDataPath, and JSON of public fields as Unity writes
// it. Not Unity's code: written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        internal static List<GameObject> roots = new List<GameObject>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string active = "", pending;
        static AsyncOperation pendingOp;

        /// <summary>The host's part: build names the scene's objects and fields.</summary>
        public static void Register(string name, Action build) { scenes[name] = build; }
        public static Scene GetActiveScene() { return new Scene { name = active }; }
        public static void LoadScene(string name) { LoadSceneAsync(name); }

        /// <summary>As in Unity, the load itself happens at the start of the next frame.</summary>
        public static AsyncOperation LoadSceneAsync(string name)
        {
            pending = name;
            return pendingOp = new AsyncOperation();
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            var name = pending;
            var op = pendingOp;
            pending = null;
            op.isDone = true;
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (var go in roots.ToList()) if (!go.dontDestroy) Object.Destroy(go);
            active = name;
            Console.WriteLine("[Scene] " + name);
            var before = roots.ToList();
            Engine.Loading = true;
            try { build(); } finally { Engine.Loading = false; }
            foreach (var go in roots.Except(before).ToList()) Engine.Refresh(go);
        }

        internal static void Reset() { pending = null; active = ""; roots.Clear(); }

        /// <summary>The active objects of every loaded scene, for the host.</summary>
        public static List<GameObject> Roots() { return roots.ToList(); }
    }
}

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;
        static string file;

        static Dictionary<string, string> Data()
        {
            var path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (data == null || file != path)
            {
                file = path;
                data = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
            }
            return data;
        }

        public static bool HasKey(string key) { return Data().ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return Data().TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Data().TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Data()[key] = value.ToString(); }
        public static void SetString(string key, string value) { Data()[key] = value; }

        /// <summary>
        /// Only Save writes the file here, while Unity also writes preferences to disk when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"), JsonSerializer.Serialize(Data(), new JsonSerializerOptions { WriteIndented = true }));
        }

        internal static void Reload() { data = null; }
    }

    /// <summary>Public, serializable fields only, enums as numbers, as Unity's JsonUtility does.</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint = false) { return Write(obj).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint }); }
        public static T FromJson<T>(string json) { var o = Create(typeof(T)); FromJsonOverwrite(json, o); return (T)o; }
        public static void FromJsonOverwrite(string json, object objectToOverwrite) { Fill(objectToOverwrite, JsonNode.Parse(json).AsObject()); }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            return t.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.IsInitOnly && !f.IsNotSerialized
                && !typeof(Delegate).IsAssignableFrom(f.FieldType) && !typeof(Object).IsAssignableFrom(f.FieldType));
        }

        /// <summary>
        /// Numbers other than int and float, such as long or double, fall through to the object
        /// case and come out as an empty object, while Unity's JsonUtility writes them as numbers.
        /// </summary>
        static JsonNode Write(object v)
        {
            switch (v)
            {
                case null: return null;
                case string s: return JsonValue.Create(s);
                case bool b: return JsonValue.Create(b);
                case Enum e: return JsonValue.Create(Convert.ToInt32(e));
                case int i: return JsonValue.Create(i);
                case float f: return JsonValue.Create(f);
                case IList l: return new JsonArray(l.Cast<object>().Select(Write).ToArray());
            }
            var o = new JsonObject();
            foreach (var f in Fields(v.GetType())) o[f.Name] = Write(f.GetValue(v));
            return o;
        }

        static void Fill(object o, JsonObject j)
        {
            foreach (var f in Fields(o.GetType()))
                if (j.TryGetPropertyValue(f.Name, out var n)) f.SetValue(o, Read(n, f.FieldType));
        }

        static object Read(JsonNode n, Type t)
        {
            if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return n.GetValue<string>();
            if (t == typeof(bool)) return n.GetValue<bool>();
            if (t.IsEnum) return Enum.ToObject(t, (int)n.GetValue<double>());
            if (t.IsPrimitive) return Convert.ChangeType(n.GetValue<double>(), t);
            if (typeof(IList).IsAssignableFrom(t))
            {
                var list = (IList)Activator.CreateInstance(t);
                var item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                foreach (var e in n.AsArray()) list.Add(Read(e, item));
                return list;
            }
            var o = Create(t);
            Fill(o, n.AsObject());
            return o;
        }

        /// <summary>A class with no parameterless constructor is made without one, its strings and lists empty.</summary>
        static object Create(Type t)
        {
            if (t.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(t);
            var o = RuntimeHelpers.GetUninitializedObject(t);
            foreach (var f in Fields(t))
                if (f.FieldType == typeof(string)) f.SetValue(o, "");
                else if (typeof(IList).IsAssignableFrom(f.FieldType) && !f.FieldType.IsArray) f.SetValue(o, Activator.CreateInstance(f.FieldType));
            return o;
        }
    }
}
