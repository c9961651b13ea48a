// Part of the engine stand-in (UnityEngine): the prefab loader. Unity's editor writes prefabs and scenes as its own asset
// files; here a prefab (Resources/<path>.prefab) and a level (Player/Levels/<LevelName>.prefab) is one plain JSON file:
//
// { "name": "Login2PF", "active": true, "layer": 5, "tag": "Untagged", "position": [0, 0, 0], "rotation": [0, 0, 0], "scale": [1, 1, 1],
//   "components": [
//     { "type": "LoginView", "fields": {
//         "m_btnLogin": { "ref": "btnLogin" },
//         "m_frameSpts": [ { "ref": "frames/a" }, { "ref": "frames/b" } ],
//         "m_labelAlign": "Left", "m_color": [1, 1, 1, 1], "m_size": 12, "m_name": "x", "m_on": true,
//         "m_offset": [0, 1, 0], "m_data": { "someField": 3 } } } ],
//   "children": [ { "name": "btnLogin", "components": [ { "type": "UIImageButtonWrapper" } ] },
//                 { "name": "frames", "children": [ { "name": "a", "components": [ { "type": "UISpriteWrapper" } ] } ] } ] }
//
// - An object: "name" (the root's defaults to the file name), "active" (default true), "layer", "tag", local "position",
//   "rotation" (euler angles) and "scale" (all optional), "components", "children". Transform is implicit on every object.
// - "type": a short class name looked up among the components of the game assembly (CyviDor, any namespace) and of this
//   stand-in, or a full name ("CyviDor.LoginView", "UnityEngine.Camera"); an ambiguous short name is an error naming the
//   candidates. Components a listed one requires (RequireComponent) are added with it, as the editor does.
// - "fields": only fields Unity serializes (EngineHost.IsSerialized: public or [SerializeField], of a serializable type);
//   on the stand-in's own components (UnityEngine.*) any field or settable public property, as their real ones are
//   serialized natively. A field that does not exist or is not serialized, an unknown type or a bad value is logged
//   as an error (Debug.LogError) and left as it is.
// - Values: numbers, strings, bools; enums by member name (flags as "A, B") or number; Vector2/3/4 and Quaternion as
//   arrays, Color as [r, g, b(, a)] or "#RRGGBB"/"#RRGGBBAA" (Color32 the same, its array in bytes), Rect as [x, y, w, h];
//   lists and arrays as JSON arrays; a [Serializable] class or struct as a JSON object of its fields; null. An animation clip
//   (Animation's "m_Animations", its "clip") as the object of its properties, its "events" a list of AnimationEvent objects:
//   { "name": "attack01", "length": 0.5, "events": [ { "time": 0.2, "functionName": "AttackFrame", "intParameter": 5 } ] }.
// - A Shader field takes the shader's name (Shader.Find: shader assets are known by name only). A Material, Texture or
//   Texture2D field (or a stand-in component's property) given a string takes a blank placeholder asset of that name
//   (a material of the shader so named, a 1x1 texture): art is not shipped, only what the code dereferences.
// - A reference { "ref": "<path>" }: the path is relative to the file's root object, child names joined by "/" ("" or "."
//   is the root). The field's (or list element's) type picks the value: GameObject -> the object, Transform -> its
//   transform, otherwise the first component on that object assignable to the type; { "ref": "path", "component":
//   "TypeName" } picks a given one. A missing path or component is an error.
// A prefab is loaded once into a template (Resources.Load of the same path returns the same one): an inactive
// hierarchy outside every level that gets no message and survives level loads; Object.Instantiate of it makes the live
// copy (with the file's own active flags), which gets Awake/OnEnable/Start as usual.
// A level file is instantiated on its level load: when the root has no component of its own it stands for the level
// and its children become the level's root objects; otherwise the root is the level's one root object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        private static readonly Dictionary<string, GameObject> s_Templates = new Dictionary<string, GameObject>();
        private static Dictionary<string, List<Type>> s_ComponentTypes;

        private sealed class Context
        {
            public string file;
            public GameObject root;
            public readonly List<KeyValuePair<Component, JsonElement>> fields = new List<KeyValuePair<Component, JsonElement>>();

            public void Error(string message)
            {
                Debug.LogError("Prefab " + file + ": " + message);
            }
        }

        /// <summary>The template of a prefab file, built on the first load and the same one afterwards; null if the file is unreadable.</summary>
        internal static GameObject LoadTemplate(string file)
        {
            GameObject template;
            if (s_Templates.TryGetValue(file, out template) && template != null)
                return template;
            template = Build(file);
            if (template != null)
                s_Templates[file] = template;
            return template;
        }

        /// <summary>What a level load does with the level's file: a live copy of it in the level (objects named as in the file).</summary>
        internal static void InstantiateLevel(string file)
        {
            GameObject template = LoadTemplate(file);
            if (template == null)
                return;
            GameObject clone = GameObject.CloneHierarchy(template, null, new Dictionary<Object, Object>());
            if (clone.m_Components.Count > 1)
            {
                clone.ActivateAfterClone();
                return;
            }
            Transform[] roots = clone.m_Transform.m_Children.ToArray();
            EngineHost.s_SuppressMessages++;
            try
            {
                foreach (Transform t in roots)
                    t.SetParent(null, true);
            }
            finally
            {
                EngineHost.s_SuppressMessages--;
            }
            EngineHost.DestroyNow(clone);
            foreach (Transform t in roots)
                t.m_GameObject.ActivateAfterClone();
        }

        private static GameObject Build(string file)
        {
            Context ctx = new Context();
            ctx.file = file;
            JsonDocument doc;
            try
            {
                doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            }
            catch (Exception e) when (e is JsonException || e is IOException)
            {
                ctx.Error(e.Message);
                return null;
            }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object)
                {
                    ctx.Error("the document is not an object");
                    return null;
                }
                EngineHost.s_SuppressMessages++;
                try
                {
                    ctx.root = BuildObject(ctx, doc.RootElement, null, Path.GetFileNameWithoutExtension(file));
                    foreach (KeyValuePair<Component, JsonElement> pair in ctx.fields)
                        SetFields(ctx, pair.Key, pair.Value);
                }
                finally
                {
                    EngineHost.s_SuppressMessages--;
                }
            }
            return ctx.root;
        }

        private static GameObject BuildObject(Context ctx, JsonElement e, GameObject parent, string defaultName)
        {
            JsonElement v;
            GameObject go = new GameObject(e.TryGetProperty("name", out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultName);
            if (parent == null)
                go.m_IsTemplate = true;
            else
                go.m_Transform.AttachTo(parent.m_Transform);
            string where = "object '" + go.name + "'";
            foreach (JsonProperty p in e.EnumerateObject())
            {
                switch (p.Name)
                {
                    case "name":
                        break;
                    case "active":
                        go.m_ActiveSelf = (bool)ToValue(ctx, p.Value, typeof(bool), where + " active", true);
                        break;
                    case "layer":
                        go.layer = (int)ToValue(ctx, p.Value, typeof(int), where + " layer", 0);
                        break;
                    case "tag":
                        go.tag = (string)ToValue(ctx, p.Value, typeof(string), where + " tag", null);
                        break;
                    case "position":
                        go.m_Transform.m_LocalPosition = (Vector3)ToValue(ctx, p.Value, typeof(Vector3), where + " position", Vector3.zero);
                        break;
                    case "rotation":
                        go.m_Transform.m_LocalRotation = Quaternion.Euler((Vector3)ToValue(ctx, p.Value, typeof(Vector3), where + " rotation", Vector3.zero));
                        break;
                    case "scale":
                        go.m_Transform.m_LocalScale = (Vector3)ToValue(ctx, p.Value, typeof(Vector3), where + " scale", Vector3.one);
                        break;
                    case "components":
                        foreach (JsonElement c in Items(ctx, p.Value, where + " components"))
                            AddComponent(ctx, go, c);
                        break;
                    case "children":
                        foreach (JsonElement c in Items(ctx, p.Value, where + " children"))
                            BuildObject(ctx, c, go, "GameObject");
                        break;
                    default:
                        ctx.Error(where + ": unknown key '" + p.Name + "'");
                        break;
                }
            }
            return go;
        }

        private static IEnumerable<JsonElement> Items(Context ctx, JsonElement e, string where)
        {
            if (e.ValueKind != JsonValueKind.Array)
            {
                ctx.Error(where + ": an array is expected");
                yield break;
            }
            foreach (JsonElement item in e.EnumerateArray())
            {
                if (item.ValueKind == JsonValueKind.Object)
                    yield return item;
                else
                    ctx.Error(where + ": an object is expected, not " + item.ValueKind);
            }
        }

        private static void AddComponent(Context ctx, GameObject go, JsonElement e)
        {
            JsonElement v;
            string typeName = e.TryGetProperty("type", out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
            string error = null;
            Type type = typeName == null ? null : FindComponentType(typeName, out error);
            if (type == null)
            {
                ctx.Error("object '" + go.name + "': " + (typeName == null ? "a component without \"type\"" : error));
                return;
            }
            foreach (JsonProperty p in e.EnumerateObject())
            {
                if (p.Name != "type" && p.Name != "fields")
                    ctx.Error("object '" + go.name + "' component " + typeName + ": unknown key '" + p.Name + "'");
            }
            // One the editor already added for a RequireComponent of an earlier one is the listed one.
            Component c = null;
            foreach (Component existing in go.m_Components)
            {
                if (existing.GetType() == type && !ctx.fields.Exists(f => f.Key == (object)existing))
                {
                    c = existing;
                    break;
                }
            }
            if (c == null)
                c = go.AddComponent(type);
            if (c == null)
                return;
            ctx.fields.Add(new KeyValuePair<Component, JsonElement>(c, e.TryGetProperty("fields", out v) ? v : default(JsonElement)));
        }

        /// <summary>A component type by full name, or by short name among the game assembly's and this assembly's components.</summary>
        internal static Type FindComponentType(string name, out string error)
        {
            error = null;
            Assembly game = GameAssembly();
            Type t = typeof(Object).Assembly.GetType(name, false) ?? (game != null ? game.GetType(name, false) : null);
            if (t != null && typeof(Component).IsAssignableFrom(t))
                return t;
            if (s_ComponentTypes == null)
            {
                s_ComponentTypes = new Dictionary<string, List<Type>>();
                IndexComponents(typeof(Object).Assembly);
                if (game != null)
                    IndexComponents(game);
            }
            List<Type> found;
            if (!s_ComponentTypes.TryGetValue(name, out found))
            {
                error = "no component type '" + name + "'";
                return null;
            }
            if (found.Count > 1)
            {
                error = "the component type name '" + name + "' is ambiguous: " + string.Join(", ", found.ConvertAll(k => k.FullName));
                return null;
            }
            return found[0];
        }

        private static Assembly GameAssembly()
        {
            try
            {
                return Assembly.Load("CyviDor");
            }
            catch (IOException)
            {
                return null;
            }
        }

        private static void IndexComponents(Assembly a)
        {
            Type[] types;
            try
            {
                types = a.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = Array.FindAll(e.Types, k => k != null);
            }
            foreach (Type k in types)
            {
                if (!typeof(Component).IsAssignableFrom(k) || k.IsAbstract || k.IsGenericTypeDefinition)
                    continue;
                List<Type> list;
                if (!s_ComponentTypes.TryGetValue(k.Name, out list))
                    s_ComponentTypes[k.Name] = list = new List<Type>();
                list.Add(k);
            }
        }

        // ================= fields =================

        private static void SetFields(Context ctx, Component c, JsonElement fields)
        {
            string where = "object '" + c.gameObject.name + "' component " + c.GetType().Name;
            FillDefaults(c, 0);
            if (fields.ValueKind == JsonValueKind.Undefined)
                return;
            if (fields.ValueKind != JsonValueKind.Object)
            {
                ctx.Error(where + ": \"fields\" is not an object");
                return;
            }
            SetMembers(ctx, c, fields, where);
        }

        /// <summary>
        /// What Unity's deserializer leaves in a serialized field the file does not set, where the field holds null: an
        /// empty string, an empty list or array, a new instance of a [Serializable] class (filled the same way).
        /// </summary>
        private static void FillDefaults(object target, int depth)
        {
            for (Type k = target.GetType(); k != null && k != typeof(object) && k.Assembly != typeof(Object).Assembly; k = k.BaseType)
            {
                foreach (FieldInfo f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsLiteral || !EngineHost.IsSerialized(f) || f.GetValue(target) != null)
                        continue;
                    Type t = f.FieldType;
                    if (t == typeof(string))
                        f.SetValue(target, string.Empty);
                    else if (t.IsArray)
                        f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                        f.SetValue(target, Activator.CreateInstance(t));
                    else if (!typeof(Object).IsAssignableFrom(t) && t.IsClass && depth < 7 && t.GetConstructor(Type.EmptyTypes) != null)
                    {
                        object value = Activator.CreateInstance(t);
                        FillDefaults(value, depth + 1);
                        f.SetValue(target, value);
                    }
                }
            }
        }

        /// <summary>Sets the members of target (a component or a serializable class/struct value) from a JSON object.</summary>
        private static void SetMembers(Context ctx, object target, JsonElement fields, string where)
        {
            Type type = target.GetType();
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                string at = where + " field '" + p.Name + "'";
                FieldInfo field = null;
                PropertyInfo property = null;
                bool serialized = false;
                for (Type k = type; k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component) && k != typeof(object) && field == null && property == null; k = k.BaseType)
                {
                    bool engineType = k.Assembly == typeof(Object).Assembly;
                    field = k.GetField(p.Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (field != null)
                        serialized = !field.IsInitOnly && !field.IsLiteral && (engineType || EngineHost.IsSerialized(field));
                    else if (engineType)
                    {
                        property = k.GetProperty(p.Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
                        serialized = property != null && property.CanWrite && property.GetIndexParameters().Length == 0;
                    }
                }
                if (field == null && property == null)
                {
                    ctx.Error(at + ": no such field");
                    continue;
                }
                if (!serialized)
                {
                    ctx.Error(at + ": not a field Unity serializes");
                    continue;
                }
                Type fieldType = field != null ? field.FieldType : property.PropertyType;
                object current = field != null ? field.GetValue(target) : null;
                object value;
                if (!TryValue(ctx, p.Value, fieldType, at, current, out value))
                    continue;
                try
                {
                    if (field != null)
                        field.SetValue(target, value);
                    else
                        property.SetValue(target, value);
                }
                catch (TargetInvocationException e)
                {
                    ctx.Error(at + ": " + (e.InnerException ?? e).Message);
                }
            }
        }

        /// <summary>A blank placeholder art asset named in the file: a material (of the shader of that name) or a 1x1 texture.</summary>
        private static Object BlankAsset(Type t, string name)
        {
            Object asset = t == typeof(Material) ? new Material(Shader.Find(name)) : (Object)new Texture2D(1, 1);
            asset.name = name;
            return asset;
        }

        private static object ToValue(Context ctx, JsonElement e, Type type, string where, object fallback)
        {
            object value;
            return TryValue(ctx, e, type, where, null, out value) && value != null ? value : fallback;
        }

        private static bool TryValue(Context ctx, JsonElement e, Type t, string where, object current, out object value)
        {
            value = null;
            try
            {
                value = Value(ctx, e, t, where, current);
                return true;
            }
            catch (FormatException ex)
            {
                ctx.Error(where + ": " + ex.Message);
            }
            catch (InvalidOperationException ex)
            {
                ctx.Error(where + ": " + ex.Message);
            }
            catch (ArgumentException ex)
            {
                ctx.Error(where + ": " + ex.Message);
            }
            catch (OverflowException ex)
            {
                ctx.Error(where + ": " + ex.Message);
            }
            return false;
        }

        private static object Value(Context ctx, JsonElement e, Type t, string where, object current)
        {
            if (e.ValueKind == JsonValueKind.Null)
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(Shader) && e.ValueKind == JsonValueKind.String)
                return Shader.Find(e.GetString());
            if ((t == typeof(Material) || t == typeof(Texture) || t == typeof(Texture2D)) && e.ValueKind == JsonValueKind.String)
                return BlankAsset(t, e.GetString());
            if ((t == typeof(AnimationClip) || t == typeof(AnimationEvent)) && e.ValueKind == JsonValueKind.Object && !e.TryGetProperty("ref", out _))
            {
                object asset = Activator.CreateInstance(t);
                SetMembers(ctx, asset, e, where);
                return asset;
            }
            if (typeof(Object).IsAssignableFrom(t))
                return Reference(ctx, e, t, where);
            if (t == typeof(string))
                return e.GetString();
            if (t == typeof(bool))
                return e.GetBoolean();
            if (t.IsEnum)
                return e.ValueKind == JsonValueKind.Number ? Enum.ToObject(t, e.GetInt64()) : Enum.Parse(t, e.GetString(), false);
            if (t == typeof(char))
                return char.Parse(e.GetString());
            if (t.IsPrimitive || t == typeof(decimal))
                return Convert.ChangeType(e.GetDecimal(), t, CultureInfo.InvariantCulture);
            if (t == typeof(Vector2) || t == typeof(Vector3))
            {
                float[] f = Floats(e, t == typeof(Vector2) ? 2 : 3, t == typeof(Vector2) ? 2 : 3);
                return t == typeof(Vector2) ? (object)new Vector2(f[0], f[1]) : new Vector3(f[0], f[1], f[2]);
            }
            if (t == typeof(Vector4) || t == typeof(Quaternion) || t == typeof(Rect))
            {
                float[] f = Floats(e, 4, 4);
                if (t == typeof(Rect))
                    return new Rect(f[0], f[1], f[2], f[3]);
                return t == typeof(Vector4) ? (object)new Vector4(f[0], f[1], f[2], f[3]) : new Quaternion(f[0], f[1], f[2], f[3]);
            }
            if (t == typeof(Color) || t == typeof(Color32))
            {
                float[] f = e.ValueKind == JsonValueKind.String ? HexColor(e.GetString()) : Floats(e, 3, 4);
                if (t == typeof(Color32))
                    return e.ValueKind == JsonValueKind.String ? (Color32)new Color(f[0], f[1], f[2], f[3]) : new Color32((byte)f[0], (byte)f[1], (byte)f[2], f.Length > 3 ? (byte)f[3] : (byte)255);
                return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f);
            }
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                if (e.ValueKind != JsonValueKind.Array)
                    throw new FormatException("an array is expected");
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
                int i = 0;
                foreach (JsonElement x in e.EnumerateArray())
                {
                    object v;
                    TryValue(ctx, x, item, where + "[" + i++ + "]", null, out v);
                    list.Add(v);
                }
                if (!t.IsArray)
                    return list;
                Array array = Array.CreateInstance(item, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (e.ValueKind == JsonValueKind.Object && (t.IsValueType || (t.Attributes & TypeAttributes.Serializable) != 0) && !t.IsAbstract)
            {
                object target = current ?? Activator.CreateInstance(t, true);
                SetMembers(ctx, target, e, where);
                return target;
            }
            throw new FormatException("a value of type " + t.Name + " cannot be written as " + e.ValueKind);
        }

        private static float[] Floats(JsonElement e, int min, int max)
        {
            if (e.ValueKind != JsonValueKind.Array || e.GetArrayLength() < min || e.GetArrayLength() > max)
                throw new FormatException("an array of " + (min == max ? min.ToString() : min + " to " + max) + " numbers is expected");
            float[] f = new float[e.GetArrayLength()];
            int i = 0;
            foreach (JsonElement x in e.EnumerateArray())
                f[i++] = x.GetSingle();
            return f;
        }

        private static float[] HexColor(string s)
        {
            if (s == null || s[0] != '#' || (s.Length != 7 && s.Length != 9))
                throw new FormatException("a colour \"#RRGGBB\" or \"#RRGGBBAA\" is expected, not \"" + s + "\"");
            float[] f = { 0f, 0f, 0f, 1f };
            for (int i = 0; i < (s.Length - 1) / 2; i++)
                f[i] = int.Parse(s.Substring(1 + 2 * i, 2), NumberStyles.HexNumber) / 255f;
            return f;
        }

        private static object Reference(Context ctx, JsonElement e, Type t, string where)
        {
            JsonElement path, component;
            if (e.ValueKind != JsonValueKind.Object || !e.TryGetProperty("ref", out path) || path.ValueKind != JsonValueKind.String)
                throw new FormatException("a reference { \"ref\": \"<path>\" } is expected");
            string p = path.GetString();
            Transform found = p == "." ? ctx.root.m_Transform : ctx.root.m_Transform.Find(p);
            if (found == null)
                throw new FormatException("no object at path '" + p + "'");
            GameObject go = found.m_GameObject;
            if (e.TryGetProperty("component", out component))
            {
                Component c = go.GetComponent(component.GetString());
                if (c == null || !t.IsInstanceOfType(c))
                    throw new FormatException("no component " + component.GetString() + " of type " + t.Name + " on '" + p + "'");
                return c;
            }
            if (t.IsAssignableFrom(typeof(GameObject)))
                return go;
            Component first = go.GetComponent(t);
            if (first == null)
                throw new FormatException("no component of type " + t.Name + " on '" + p + "'");
            return first;
        }
    }
}
