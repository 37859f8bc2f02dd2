// Stand-in for UnityEngine.JsonUtility (and SerializeField): Unity's serialisation rules over
// System.Text.Json.Nodes. Public instance fields (or [SerializeField] ones) of serialisable types only:
// primitives, strings, enums (as ints), Unity structs, [Serializable] classes, arrays and List<T> of these.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public static class JsonUtility
    {
        // Unity stops following nested class fields at this depth.
        const int MAX_DEPTH = 10;

        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var opts = new JsonSerializerOptions { WriteIndented = prettyPrint, IndentSize = 4, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            return WriteObject(obj, 0).ToJsonString(opts);
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrWhiteSpace(json)) return null;
            // Unity throws an ArgumentException when FromJson is asked for a new MonoBehaviour or
            // ScriptableObject; this stub makes no such check and builds any type through
            // Serial.Create.
            var obj = Serial.Create(type);
            FromJsonOverwrite(json, obj);
            return obj;
        }

        /// <summary>
        /// This stub's FromJsonOverwrite is private, while Unity's is public and can be called with
        /// any existing object to fill.
        /// </summary>
        static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrWhiteSpace(json)) return;
            JsonNode node;
            try
            {
                node = JsonNode.Parse(json, null, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
            var jo = node as JsonObject;
            if (jo == null) throw new ArgumentException("JSON must represent an object type.");
            ReadObject(jo, objectToOverwrite);
        }

        static JsonObject WriteObject(object obj, int depth)
        {
            var jo = new JsonObject();
            foreach (var f in Serial.Fields(obj.GetType()))
            {
                jo[f.Name] = WriteValue(f.GetValue(obj), f.FieldType, depth + 1);
            }
            return jo;
        }

        // Nulls are written as Unity writes them: "" for strings, [] for lists, a default object for classes.
        static JsonNode WriteValue(object v, Type t, int depth)
        {
            if (t == typeof(string)) return JsonValue.Create((string)v ?? "");
            if (t == typeof(bool)) return JsonValue.Create((bool)v);
            if (t == typeof(float)) return JsonValue.Create((float)v);
            if (t == typeof(double)) return JsonValue.Create((double)v);
            if (t == typeof(ulong)) return JsonValue.Create((ulong)v);
            if (t.IsEnum || t.IsPrimitive) return JsonValue.Create(Convert.ToInt64(v, CultureInfo.InvariantCulture));
            var elem = Serial.ElementType(t);
            if (elem != null)
            {
                var ja = new JsonArray();
                if (v != null)
                {
                    foreach (var e in (IEnumerable)v) ja.Add(WriteValue(e, elem, depth));
                }
                return ja;
            }
            if (depth > MAX_DEPTH) return new JsonObject();
            return WriteObject(v ?? Serial.Create(t), depth);
        }

        static void ReadObject(JsonObject jo, object target)
        {
            foreach (var f in Serial.Fields(target.GetType()))
            {
                JsonNode n;
                if (!jo.TryGetPropertyValue(f.Name, out n)) continue;
                f.SetValue(target, ReadValue(n, f.FieldType, f.GetValue(target)));
            }
        }

        // A JSON null comes back as a default object, an empty list or "", as Unity never gives null.
        static object ReadValue(JsonNode n, Type t, object current)
        {
            var elem = Serial.ElementType(t);
            if (elem != null)
            {
                var lst = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elem));
                var ja = n as JsonArray;
                if (ja != null)
                {
                    foreach (var e in ja) lst.Add(ReadValue(e, elem, null));
                }
                if (!t.IsArray) return lst;
                var arr = Array.CreateInstance(elem, lst.Count);
                lst.CopyTo(arr, 0);
                return arr;
            }
            if (t == typeof(string) || t.IsPrimitive || t.IsEnum)
            {
                return n == null ? (t == typeof(string) ? "" : Activator.CreateInstance(t)) : ReadPrimitive(n, t);
            }
            // A present object is read into the current value, so unnamed fields keep their values.
            if (n == null) return Serial.Create(t);
            var obj = current ?? Serial.Create(t);
            var jo = n as JsonObject;
            if (jo != null) ReadObject(jo, obj);
            return obj;
        }

        static object ReadPrimitive(JsonNode n, Type t)
        {
            var kind = n.GetValueKind();
            var s = kind == JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString();
            if (t == typeof(string)) return s;
            if (t == typeof(bool)) return kind == JsonValueKind.True || (kind != JsonValueKind.False && s != "0" && !s.Equals("false", StringComparison.OrdinalIgnoreCase) && s != "");
            if (t.IsEnum)
            {
                long l;
                return long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out l) ? Enum.ToObject(t, l) : Enum.Parse(t, s, true);
            }
            if (t == typeof(float) || t == typeof(double))
            {
                return Convert.ChangeType(double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
            }
            if (t == typeof(char)) return s.Length > 0 ? s[0] : '\0';
            return Convert.ChangeType(decimal.Truncate(decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture)), t, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Unity's rules for which fields and types are serialised, shared with the prefab builder.</summary>
    internal static class Serial
    {
        static readonly Dictionary<Type, List<FieldInfo>> _fields = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>The serialised fields of a type, base class fields first, in declaration order.</summary>
        internal static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> lst;
            if (_fields.TryGetValue(type, out lst)) return lst;
            lst = new List<FieldInfo>();
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ValueType); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            foreach (var t in chain)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (IsSerializable(f.FieldType)) lst.Add(f);
                }
            }
            _fields[type] = lst;
            return lst;
        }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            var elem = ElementType(t);
            if (elem != null) return ElementType(elem) == null && IsSerializable(elem);
            if (t.IsArray || typeof(Object).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
            // Framework types such as BigInteger, Dictionary or DateTime are not serialised.
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            if (t.IsValueType && t.Namespace == "UnityEngine") return true;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>The element type of a one-dimensional array or a List&lt;T&gt;, else null.</summary>
        internal static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        /// <summary>A new instance built by its own constructor, field initialisers included.</summary>
        internal static object Create(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(t, true);
            }
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        /// <summary>
        /// Gives null serialised fields the values Unity gives a fresh component: "" for strings, empty
        /// arrays and lists, default objects (an AnimationCurve included) for classes.
        /// </summary>
        internal static void FillDefaults(object obj, int depth = 0)
        {
            foreach (var f in Fields(obj.GetType()))
            {
                if (f.FieldType.IsValueType || f.GetValue(obj) != null) continue;
                var t = f.FieldType;
                if (t == typeof(string)) f.SetValue(obj, "");
                else if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
                else if (ElementType(t) != null) f.SetValue(obj, Activator.CreateInstance(t));
                else if (depth < 10)
                {
                    var v = Create(t);
                    FillDefaults(v, depth + 1);
                    f.SetValue(obj, v);
                }
            }
        }
    }
}
