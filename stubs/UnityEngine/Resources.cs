// Stand-in for UnityEngine.Resources and Instantiate: assets from the Resources folder that the game's
// build copies next to its output. A prefab is a view: one JSON file (objects, names, tags, active
// flags, components with their field values, links "#path" to objects of the view and "@path" to
// other Resources). An empty file is a blank placeholder for art, typed by its extension.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }
    /// <summary>
    /// isDone is always true here, unlike Unity, where it stays false until the operation has
    /// finished.
    /// </summary>
    public class AsyncOperation : YieldInstruction { public bool isDone { get { return true; } } }
    public class Mesh : Object
    {
        public int subMeshCount = 1;
        /// <summary>
        /// Builds no geometry and only records the count of parts as subMeshCount, unlike Unity,
        /// whose CombineMeshes merges the parts' vertices, by default into a single submesh.
        /// </summary>
        public void CombineMeshes(CombineInstance[] parts) { subMeshCount = parts.Length; }
    }
    public struct CombineInstance { public Mesh mesh; public Matrix4x4 transform; }
    /// <summary>
    /// Holds only position, rotation and scale instead of the sixteen elements of Unity's
    /// Matrix4x4, and the product composes these parts: a parent and a child each at (1,0,0), both
    /// scaled 2 and unrotated, give position (3,0,0) and scale 4, where Unity multiplies full 4x4
    /// matrices.
    /// </summary>
    public struct Matrix4x4
    {
        public Vector3 position; public Quaternion rotation; public Vector3 scale;
        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            return new Matrix4x4 { position = a.position + a.rotation * Vector3.Scale(a.scale, b.position), rotation = a.rotation * b.rotation, scale = Vector3.Scale(a.scale, b.scale) };
        }
    }

    public static class Resources
    {
        // Where the Resources folder is: next to the running program, unless set.
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*")
                .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path) && type.IsAssignableFrom(TypeOf(f)));
            return file == null ? null : Asset(file);
        }

        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Where(f => type.IsAssignableFrom(TypeOf(f))).Select(Asset).ToArray();
        }

        /// <summary>
        /// Frees nothing and hands back an operation that already reads as done, unlike Unity,
        /// which unloads assets no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        static Type TypeOf(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".json": return typeof(GameObject);
                case ".txt": return typeof(TextAsset);
                case ".anim": return typeof(AnimationClip);
                case ".ogg": return typeof(AudioClip);
                default: return typeof(Object);
            }
        }

        static Object Asset(string file)
        {
            Object asset;
            if (cache.TryGetValue(file, out asset)) return asset;
            string text = File.ReadAllText(file);
            string name = Path.GetFileNameWithoutExtension(file);
            Type type = TypeOf(file);
            if (type == typeof(GameObject))
                asset = text.Trim().Length == 0 ? new GameObject(name, true) : Prefabs.Build(JsonDocument.Parse(text).RootElement, name);
            else if (type == typeof(TextAsset)) asset = new TextAsset { text = text };
            else if (type == typeof(AnimationClip)) asset = AnimationClip.FromText(text);
            else asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            cache[file] = asset;
            return asset;
        }
    }

    // Builds views into templates (outside the scene) and copies objects as Instantiate does.
    internal static class Prefabs
    {
        static readonly Assembly[] assemblies = { Assembly.Load("Assembly-CSharp"), typeof(Object).Assembly };

        static Type Component(string name)
        {
            foreach (Assembly a in assemblies)
            {
                Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
                if (t != null) return t;
            }
            throw new Exception("No component type " + name);
        }

        internal static GameObject Build(JsonElement view, string name)
        {
            List<KeyValuePair<Component, JsonElement>> links = new List<KeyValuePair<Component, JsonElement>>();
            GameObject root = Make(view, name, null, links);
            foreach (KeyValuePair<Component, JsonElement> l in links) Bind(l.Key, l.Value, root);
            return root;
        }

        static GameObject Make(JsonElement v, string name, Transform parent, List<KeyValuePair<Component, JsonElement>> links)
        {
            JsonElement e;
            GameObject go;
            if (v.TryGetProperty("view", out e))
            {
                GameObject inner = (GameObject)Resources.Load(e.GetString());
                go = (GameObject)Clone(inner, null, null, false, true);
            }
            else go = new GameObject(name, true);
            if (v.TryGetProperty("name", out e)) go.name = e.GetString();
            if (v.TryGetProperty("tag", out e)) go.tag = e.GetString();
            if (v.TryGetProperty("layer", out e)) go.layer = e.GetInt32();
            if (v.TryGetProperty("active", out e)) go.self = e.GetBoolean();
            go.transform.SetParent(parent, false);
            if (v.TryGetProperty("pos", out e)) go.transform.localPosition = (Vector3)Value(e, typeof(Vector3), null);
            if (v.TryGetProperty("rot", out e)) go.transform.localRotation = Quaternion.Euler((Vector3)Value(e, typeof(Vector3), null));
            if (v.TryGetProperty("scale", out e)) go.transform.localScale = (Vector3)Value(e, typeof(Vector3), null);
            if (v.TryGetProperty("components", out e))
                foreach (JsonElement c in e.EnumerateArray())
                {
                    Type type = Component(c.GetProperty("type").GetString());
                    Component comp = type == typeof(Transform) ? go.transform : go.GetComponent(type) ?? go.AddComponent(type);
                    links.Add(new KeyValuePair<Component, JsonElement>(comp, c));
                }
            if (v.TryGetProperty("children", out e))
                foreach (JsonElement c in e.EnumerateArray()) Make(c, "GameObject", go.transform, links);
            return go;
        }

        static void Bind(Component comp, JsonElement c, GameObject root)
        {
            foreach (JsonProperty p in c.EnumerateObject())
            {
                if (p.Name == "type") continue;
                Type owner = comp.GetType();
                FieldInfo f = Fields(owner).FirstOrDefault(x => x.Name == p.Name);
                PropertyInfo pi = f == null ? owner.GetProperty(p.Name) : null;
                if (f == null && (pi == null || !pi.CanWrite)) throw new Exception(owner.Name + " has no field " + p.Name);
                Type type = f != null ? f.FieldType : pi.PropertyType;
                object value = Value(p.Value, type, root);
                if (f != null) f.SetValue(comp, value); else pi.SetValue(comp, value);
            }
        }

        static object Value(JsonElement e, Type type, GameObject root)
        {
            if (e.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return e.GetString();
            if (type == typeof(int)) return e.GetInt32();
            if (type == typeof(long)) return e.GetInt64();
            if (type == typeof(float)) return e.GetSingle();
            if (type == typeof(double)) return e.GetDouble();
            if (type == typeof(bool)) return e.GetBoolean();
            if (type.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString()) : Enum.ToObject(type, e.GetInt32());
            if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color) || type == typeof(Quaternion))
            {
                float[] n = e.EnumerateArray().Select(x => x.GetSingle()).Concat(new[] { 0f, 0f, 0f, 1f }).ToArray();
                if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
                if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
                if (type == typeof(Quaternion)) return Quaternion.Euler(n[0], n[1], n[2]);
                return new Color(n[0], n[1], n[2], e.GetArrayLength() > 3 ? n[3] : 1f);
            }
            if (type.IsArray)
            {
                JsonElement[] items = e.EnumerateArray().ToArray();
                Array a = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(Value(items[i], type.GetElementType(), root), i);
                return a;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement x in e.EnumerateArray()) list.Add(Value(x, type.GetGenericArguments()[0], root));
                return list;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                string s = e.GetString();
                Object target;
                if (s.StartsWith("@")) target = Resources.Load(s.Substring(1), type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) ? typeof(GameObject) : type);
                else if (s == "#") target = root;
                else if (s.StartsWith("#")) target = (object)root.transform.Find(s.Substring(1)) == null ? null : root.transform.Find(s.Substring(1)).gameObject;
                else throw new Exception("A link starts with # or @: " + s);
                if (target == null) throw new Exception("No object at " + s);
                if (typeof(Component).IsAssignableFrom(type))
                {
                    Component found = ((GameObject)target).GetComponent(type);
                    if (found == null) throw new Exception(s + " has no " + type.Name);
                    return found;
                }
                return target;
            }
            throw new Exception("Can't set a " + type.Name + " from a view");
        }

        // The fields that Unity serializes: public ones and [SerializeField] ones, of the game's classes and the stand-ins' components.
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.Name.Contains("<"))
                        yield return f;
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, bool awaken = true, bool template = false)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Component asComponent = original as Component;
            GameObject source = asComponent != null ? asComponent.gameObject : original as GameObject;
            // An Object that is neither a GameObject nor a Component comes back as the same
            // instance, unlike Unity's Instantiate, which returns a new copy of it.
            if (source == null) return original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map, template);
            copy.name = source.name + (template ? "" : "(Clone)");
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component from = pair.Key as Component;
                if (from == null || from is Transform) continue;
                foreach (FieldInfo f in Fields(from.GetType()))
                {
                    object value = CopyValue(f.GetValue(from), map, 0);
                    if (value != Unserialized) f.SetValue(pair.Value, value);
                }
            }
            if (awaken && !template && copy.activeInHierarchy) EngineLoop.ActivationChanged(copy, true);
            return asComponent != null ? map[asComponent] : copy;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map, bool template)
        {
            GameObject go = new GameObject(source.name, template);
            go.tag = source.tag;
            go.layer = source.layer;
            go.self = source.self;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform) Copy(child.gameObject, go.transform, map, template);
            return go;
        }

        // What Unity doesn't serialize (dictionaries, delegates, plain classes): the copy keeps its own.
        static readonly object Unserialized = new object();

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            Object o = v as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            if (v is Array)
            {
                Array a = (Array)((Array)v).Clone();
                for (int i = 0; i < a.Length; i++)
                {
                    object x = CopyValue(a.GetValue(i), map, depth);
                    if (x == Unserialized) return Unserialized;
                    a.SetValue(x, i);
                }
                return a;
            }
            if (v is IList && v.GetType().IsGenericType)
            {
                IList l = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in (IList)v)
                {
                    object y = CopyValue(x, map, depth);
                    if (y == Unserialized) return Unserialized;
                    l.Add(y);
                }
                return l;
            }
            // Nested plain classes are copied only four levels deep, fewer than Unity's
            // serializer, which goes ten levels; a field deeper than that is left null in the
            // copy.
            if (depth < 4 && v.GetType().IsSerializable && !(v is Delegate) && !(v is IDictionary))
            {
                object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
                foreach (FieldInfo f in Fields(v.GetType()))
                {
                    object value = CopyValue(f.GetValue(v), map, depth + 1);
                    f.SetValue(n, value == Unserialized ? null : value);
                }
                return n;
            }
            return Unserialized;
        }
    }
}
