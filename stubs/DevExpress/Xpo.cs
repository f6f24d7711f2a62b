// Stand-in for the suite's object layer: persistent objects kept in one data file, one live object per type and key.
using DevExpress.Data.Filtering;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace DevExpress.Xpo
{
    [AttributeUsage(AttributeTargets.Property)]
    public class KeyAttribute : Attribute
    {
        public KeyAttribute(bool autoGenerate) { AutoGenerate = autoGenerate; }
        public bool AutoGenerate { get; }
    }

    public static class XpoDefault
    {
        public static Session Session { get; set; } = new Session();
        public static string ConnectionString { get; set; }
    }

    public class XPLiteObject
    {
        protected XPLiteObject(Session session) { Session = session ?? XpoDefault.Session; }

        public Session Session { get; }
        internal bool IsDeleted;

        public void Save() => Session.Save(this);
        public void Delete() => Session.Delete(this);
    }

    // A handle onto the one store; every session sees the same objects.
    public class Session
    {
        public T GetObjectByKey<T>(object key) where T : XPLiteObject
        {
            lock (ObjectStore.Sync)
                return key == null ? null : (T)ObjectStore.Get(typeof(T), Convert.ToInt32(key, CultureInfo.InvariantCulture), this);
        }

        public void Save(object obj)
        {
            lock (ObjectStore.Sync)
            {
                ObjectStore.Save((XPLiteObject)obj);
                ObjectStore.Write();
            }
        }

        public void Delete(object obj) => Delete(new[] { obj });

        public void Delete(ICollection objects)
        {
            // Copied first: the collection passed in may be one of the live collections that drop deleted objects.
            var list = objects.Cast<XPLiteObject>().ToList();
            lock (ObjectStore.Sync)
            {
                foreach (XPLiteObject obj in list)
                    ObjectStore.Delete(obj);
                ObjectStore.Write();
            }
            foreach (XPLiteObject obj in list)
                ObjectStore.DropFromCollections(obj);
        }

        // Re-reads the object's values from the store, discarding unsaved changes.
        public void Reload(object obj)
        {
            lock (ObjectStore.Sync)
                ObjectStore.Reload((XPLiteObject)obj);
        }

        internal List<T> Select<T>(CriteriaOperator criteria) where T : XPLiteObject
        {
            lock (ObjectStore.Sync)
                return ObjectStore.Table(typeof(T)).Keys.OrderBy(k => k).ToList().Select(k => (T)ObjectStore.Get(typeof(T), k, this)).Where(o => o != null && (criteria == null || criteria.Fit(o))).ToList();
        }
    }

    public class UnitOfWork : Session
    {
        // Save and Delete write to the store at once, so nothing is pending here.
        public void CommitChanges() { }
    }

    public class XPCollection<T> : BindingList<T> where T : XPLiteObject
    {
        CriteriaOperator criteria;

        public XPCollection() : this(XpoDefault.Session) { }
        public XPCollection(Session session)
        {
            Session = session ?? XpoDefault.Session;
            ObjectStore.Register(this);
        }

        public Session Session { get; }
        public bool IsLoaded { get; private set; }
        public string DisplayableProperties { get; set; }

        // Null means every object of the type; a new criteria takes effect on the next Load or Reload.
        public CriteriaOperator Criteria
        {
            get => criteria;
            set
            {
                criteria = value;
                IsLoaded = false;
            }
        }

        public void Load()
        {
            if (!IsLoaded) Reload();
        }

        public void Reload()
        {
            List<T> items = Session.Select<T>(criteria);
            bool raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            try
            {
                Clear();
                foreach (T item in items) Add(item);
            }
            finally
            {
                RaiseListChangedEvents = raise;
            }
            IsLoaded = true;
            if (raise) ResetBindings();
        }
    }

    // Each enumeration reads the store as it is at that moment.
    public class XPQuery<T> : IEnumerable<T> where T : XPLiteObject
    {
        readonly Session session;

        public XPQuery(Session session) { this.session = session ?? XpoDefault.Session; }

        public IEnumerator<T> GetEnumerator() => session.Select<T>(null).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // The data file holds records (type full name -> key -> member name -> value), apart from the live objects.
    internal static class ObjectStore
    {
        internal static readonly object Sync = new object();
        static string loadedPath;
        static Dictionary<string, Dictionary<int, Dictionary<string, object>>> records;
        static readonly Dictionary<(Type, int), XPLiteObject> live = new Dictionary<(Type, int), XPLiteObject>();
        static readonly Dictionary<Type, PersistentType> types = new Dictionary<Type, PersistentType>();
        static readonly List<WeakReference<IList>> collections = new List<WeakReference<IList>>();

        class PersistentType { public string Name; public PropertyInfo Key; public bool AutoKey; public PropertyInfo[] Members; }

        static PersistentType Meta(Type type)
        {
            if (types.TryGetValue(type, out PersistentType meta)) return meta;
            meta = new PersistentType { Name = type.FullName };
            meta.Members = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0
                    && p.DeclaringType != typeof(XPLiteObject) && typeof(XPLiteObject).IsAssignableFrom(p.DeclaringType))
                .ToArray();
            foreach (PropertyInfo p in meta.Members)
            {
                if (!IsStorable(p.PropertyType))
                    throw new NotSupportedException($"{type.FullName}.{p.Name}: the type {p.PropertyType} cannot be stored.");
                var key = p.GetCustomAttribute<KeyAttribute>();
                if (key == null) continue;
                if (p.PropertyType != typeof(int))
                    throw new NotSupportedException($"{type.FullName}.{p.Name}: the key must be an int.");
                meta.Key = p;
                meta.AutoKey = key.AutoGenerate;
            }
            if (meta.Key == null)
                throw new InvalidOperationException($"{type.FullName} has no property marked [Key].");
            types[type] = meta;
            return meta;
        }

        static bool IsStorable(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)
                || t == typeof(Guid) || t == typeof(byte[]) || typeof(XPLiteObject).IsAssignableFrom(t);
        }

        internal static Dictionary<int, Dictionary<string, object>> Table(Type type)
        {
            EnsureLoaded();
            string name = Meta(type).Name;
            if (!records.TryGetValue(name, out var table))
                records[name] = table = new Dictionary<int, Dictionary<string, object>>();
            return table;
        }

        internal static XPLiteObject Get(Type type, int key, Session session)
        {
            var table = Table(type);
            if (live.TryGetValue((type, key), out XPLiteObject obj)) return obj;
            if (!table.TryGetValue(key, out var rec)) return null;
            obj = (XPLiteObject)Activator.CreateInstance(type, new object[] { session ?? XpoDefault.Session });
            live[(type, key)] = obj;
            Fill(obj, rec);
            return obj;
        }

        internal static void Reload(XPLiteObject obj)
        {
            var meta = Meta(obj.GetType());
            if (Table(obj.GetType()).TryGetValue((int)meta.Key.GetValue(obj), out var rec))
                Fill(obj, rec);
        }

        static void Fill(XPLiteObject obj, Dictionary<string, object> rec)
        {
            foreach (PropertyInfo p in Meta(obj.GetType()).Members)
                p.SetValue(obj, FromStored(p.PropertyType, rec.TryGetValue(p.Name, out object v) ? v : null, obj.Session));
        }

        static object FromStored(Type type, object value, Session session)
        {
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null) return type.IsValueType && t == type ? Activator.CreateInstance(type) : null;
            if (typeof(XPLiteObject).IsAssignableFrom(t)) return Get(t, Convert.ToInt32(value, CultureInfo.InvariantCulture), session);
            if (t.IsEnum) return Enum.ToObject(t, value);
            if (value is byte[] bytes) return bytes.Clone();
            return value.GetType() == t ? value : Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
        }

        static object ToStored(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case XPLiteObject reference:
                    if (reference.IsDeleted) return null;
                    if (!IsStored(reference)) Save(reference);
                    return Meta(reference.GetType()).Key.GetValue(reference);
                case Enum e:
                    return Convert.ChangeType(e, Enum.GetUnderlyingType(e.GetType()), CultureInfo.InvariantCulture);
                case byte[] bytes:
                    return bytes.Clone();
                default:
                    return value;
            }
        }

        static bool IsStored(XPLiteObject obj)
        {
            int key = (int)Meta(obj.GetType()).Key.GetValue(obj);
            return live.TryGetValue((obj.GetType(), key), out XPLiteObject o) && ReferenceEquals(o, obj) && Table(obj.GetType()).ContainsKey(key);
        }

        internal static void Save(XPLiteObject obj)
        {
            Type type = obj.GetType();
            var meta = Meta(type);
            var table = Table(type);
            int key = (int)meta.Key.GetValue(obj);
            if (key == 0 && meta.AutoKey)
            {
                key = table.Count == 0 ? 1 : table.Keys.Max() + 1;
                meta.Key.SetValue(obj, key);
            }
            // Registered before the members are stored, so a reference saved on the way cannot take this key.
            table.TryGetValue(key, out var old);
            live.TryGetValue((type, key), out XPLiteObject oldLive);
            var rec = new Dictionary<string, object>();
            table[key] = rec;
            live[(type, key)] = obj;
            obj.IsDeleted = false;
            try
            {
                foreach (PropertyInfo p in meta.Members)
                    rec[p.Name] = ToStored(p.GetValue(obj));
            }
            catch
            {
                if (old == null) table.Remove(key); else table[key] = old;
                if (oldLive == null) live.Remove((type, key)); else live[(type, key)] = oldLive;
                throw;
            }
        }

        internal static void Delete(XPLiteObject obj)
        {
            Type type = obj.GetType();
            int key = (int)Meta(type).Key.GetValue(obj);
            var table = Table(type);
            // A stale copy of an object whose key another live object holds leaves that object's record alone.
            bool isLive = live.TryGetValue((type, key), out XPLiteObject o) && ReferenceEquals(o, obj);
            if (isLive || o == null) table.Remove(key);
            if (isLive) live.Remove((type, key));
            obj.IsDeleted = true;
        }

        internal static void Register(IList collection)
        {
            lock (Sync)
            {
                collections.RemoveAll(w => !w.TryGetTarget(out _));
                collections.Add(new WeakReference<IList>(collection));
            }
        }

        internal static void DropFromCollections(XPLiteObject obj)
        {
            List<IList> alive;
            lock (Sync)
                alive = collections.Select(w => w.TryGetTarget(out IList c) ? c : null).Where(c => c != null).ToList();
            foreach (IList c in alive)
                while (c.Contains(obj)) c.Remove(obj);
        }

        static void EnsureLoaded()
        {
            string path = XpoDefault.ConnectionString;
            if (path == null)
                throw new InvalidOperationException("XpoDefault.ConnectionString (the data file's path) must be set before persistent objects are used.");
            if (path == loadedPath) return;
            records = new Dictionary<string, Dictionary<int, Dictionary<string, object>>>();
            live.Clear();
            if (File.Exists(path))
            {
                // The file is a flat array of { type name, key, member names, values } with plain values only.
                object[] rows;
                using (FileStream fs = File.OpenRead(path))
                    rows = (object[])new BinaryFormatter().Deserialize(fs);
                foreach (object[] row in rows)
                {
                    var names = (string[])row[2];
                    var values = (object[])row[3];
                    var rec = new Dictionary<string, object>();
                    for (int i = 0; i < names.Length; i++) rec[names[i]] = values[i];
                    string typeName = (string)row[0];
                    if (!records.TryGetValue(typeName, out var table))
                        records[typeName] = table = new Dictionary<int, Dictionary<string, object>>();
                    table[(int)row[1]] = rec;
                }
            }
            loadedPath = path;
        }

        // Written to a temporary file first, which then replaces the data file.
        internal static void Write()
        {
            object[] rows = records.SelectMany(t => t.Value.Select(r => (object)new object[]
                { t.Key, r.Key, r.Value.Keys.ToArray(), r.Value.Values.ToArray() })).ToArray();
            string full = Path.GetFullPath(loadedPath);
            string dir = Path.GetDirectoryName(full);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            string temp = full + ".tmp";
            using (FileStream fs = File.Create(temp))
                new BinaryFormatter().Serialize(fs, rows);
            if (File.Exists(full))
                File.Replace(temp, full, null);
            else
                File.Move(temp, full);
        }
    }
}
