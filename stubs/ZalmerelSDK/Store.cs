// Stand-in for the outside ZalmerelSDK: where the stand-in keeps its tables (stub-data.json beside the dll)
// and what its calls create (stub-store.json in its folder).
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace ZalmerelSDK
{
    internal static class Store
    {
        private static readonly object sync = new object();

        /// <summary>
        /// ZALMEREL_STUB_HOME, else the exe's folder: the store, the stored login, the reader's card and
        /// the printer's output.
        /// </summary>
        internal static string Folder
        {
            get { return Environment.GetEnvironmentVariable("ZALMEREL_STUB_HOME") ?? AppDomain.CurrentDomain.BaseDirectory; }
        }

        internal static JObject Data
        {
            // CodeBase, not Location: a test host may run a shadow copy of the dll.
            get { return JObject.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(new Uri(typeof(Store).Assembly.CodeBase).LocalPath), "stub-data.json"))); }
        }

        /// <summary>
        /// Reads the store, applies the change and writes it back, all under one lock; a change that
        /// throws writes nothing.
        /// </summary>
        internal static T Update<T>(Func<JObject, T> change)
        {
            lock (sync)
            {
                string path = Path.Combine(Folder, "stub-store.json");
                JObject store = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
                T result = change(store);
                File.WriteAllText(path, store.ToString());
                return result;
            }
        }

        internal static JObject Table(JObject store, string name)
        {
            if (store[name] == null)
            {
                store[name] = new JObject();
            }
            return (JObject)store[name];
        }

        internal static string NewId()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
