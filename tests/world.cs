using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    /// <summary>
    /// Each test starts from an empty world: the stand-in's host reset, the game's static fields
    /// put back as they were at start-up, and an empty save folder. A test fails if a script threw.
    /// </summary>
    public abstract class world : IDisposable
    {
        private static readonly string data_path = Path.Combine(Path.GetTempPath(), "kanji_tests_" + Environment.ProcessId);
        private static List<(FieldInfo field, object value)> statics;

        [ModuleInitializer]
        internal static void set_data_path() { Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data_path); }

        protected world()
        {
            EngineHost.reset();
            if (Directory.Exists(data_path)) Directory.Delete(data_path, true);
            Directory.CreateDirectory(data_path);
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (statics == null)
                statics = typeof(player).Assembly.GetTypes()
                    .Where(t => t.Namespace == null || t.Namespace == "kanji" || t.Namespace == "Lighting2D")
                    .Where(t => !t.IsGenericTypeDefinition)
                    .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    .Where(f => !f.IsLiteral && !f.IsInitOnly)
                    .Select(f => (f, copy(f.GetValue(null), copies))).ToList();
            copies.Clear();
            foreach (var (field, value) in statics) field.SetValue(null, copy(value, copies));
        }

        // Fields that share one collection (ui_dic and ui_page1_dic) share its copy.
        private static object copy(object value, Dictionary<object, object> copies)
        {
            if (value == null || !(value is IEnumerable) || value is string) return value;
            if (!copies.TryGetValue(value, out var made)) copies[value] = made = copy(value);
            return made;
        }

        private static object copy(object value)
        {
            if (value is IDictionary d)
            {
                var dic = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry e in d) dic[e.Key] = e.Value;
                return dic;
            }
            if (value is IList l && !(value is Array))
            {
                var list = (IList)Activator.CreateInstance(value.GetType());
                foreach (var x in l) list.Add(x);
                return list;
            }
            return value is Array a ? a.Clone() : value;
        }

        public virtual void Dispose()
        {
            Assert.Empty(EngineHost.errors);
        }

        // A built object, inactive while its fields are set, then made active as a scene does.
        protected static T add<T>(string name, Action<T> setup = null, string tag = null) where T : Component
        {
            var go = new GameObject(name);
            if (tag != null) go.tag = tag;
            go.SetActive(false);
            var c = go.AddComponent<T>();
            setup?.Invoke(c);
            go.SetActive(true);
            return c;
        }

        // The player as a level holds it: tagged "Player", with the three AudioSources its Start reads.
        protected static GameObject player_at(Vector3 at)
        {
            return add<player>("player", p =>
            {
                for (int i = 0; i < 3; i++) p.gameObject.AddComponent<AudioSource>();
                p.gameObject.AddComponent<Rigidbody2D>();
                p.gameObject.AddComponent<SpriteRenderer>();
                p.gameObject.AddComponent<BoxCollider2D>();
                p.transform.position = at;
            }, "Player").gameObject;
        }

        // A prefab asset registered under a Resources path.
        protected static GameObject prefab(string path, params Type[] components)
        {
            var go = new GameObject(path.Split('/').Last(), components);
            EngineHost.to_asset(go);
            EngineHost.register_resource(path, go);
            return go;
        }
    }
}
