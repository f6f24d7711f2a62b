// Stand-in for the suite's object layer: persistent objects kept in one data file, one live object per type and key.
using DevExpress.Data.Filtering;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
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
        protected XPLiteObject(Session session) { Session = session; }

        public Session Session { get; }

        public void Save() => Session.Save(this);
        public void Delete() => Session.Delete(this);
    }

    // A handle onto the one store; every session sees the same objects.
    // The data file holds records (type name -> key -> property name -> value), kept apart from the live objects.
    public class Session
    {
        static string loadedPath;
        static Dictionary<string, Dictionary<int, Dictionary<string, object>>> records;
        static readonly Dictionary<(Type, int), XPLiteObject> live = new Dictionary<(Type, int), XPLiteObject>();
        internal static readonly List<WeakReference<IList>> Collections = new List<WeakReference<IList>>();

        public T GetObjectByKey<T>(object key) where T : XPLiteObject => (T)Get(typeof(T), Convert.ToInt32(key), this);

        public void Save(object obj)
        {
            Store((XPLiteObject)obj);
            Write();
        }

        public void Delete(object obj) => Delete(new[] { obj });

        public void Delete(ICollection objects)
        {
            // Copied first: the collection passed in may be a live collection, which drops deleted objects.
            foreach (XPLiteObject obj in objects.Cast<XPLiteObject>().ToList())
            {
                Table(obj.GetType()).Remove(KeyOf(obj));
                live.Remove((obj.GetType(), KeyOf(obj)));
                foreach (WeakReference<IList> reference in Collections.ToList())
                    if (reference.TryGetTarget(out IList collection)) collection.Remove(obj);
            }
            Write();
        }

        // Re-reads the object's values from its record, discarding unsaved changes.
        public void Reload(object obj)
        {
            if (Table(obj.GetType()).TryGetValue(KeyOf((XPLiteObject)obj), out var record))
                Fill((XPLiteObject)obj, record);
        }

        internal List<T> Select<T>(CriteriaOperator criteria) where T : XPLiteObject =>
            Table(typeof(T)).Keys.OrderBy(k => k).Select(k => (T)Get(typeof(T), k, this)).Where(o => criteria == null || criteria.Fit(o)).ToList();

        static PropertyInfo KeyProperty(Type type) => type.GetProperties().First(p => p.IsDefined(typeof(KeyAttribute)));

        static int KeyOf(XPLiteObject obj) => (int)KeyProperty(obj.GetType()).GetValue(obj);

        static IEnumerable<PropertyInfo> Members(Type type) => type.GetProperties().Where(p => p.CanWrite);

        static Dictionary<int, Dictionary<string, object>> Table(Type type)
        {
            if (records == null || loadedPath != XpoDefault.ConnectionString)
            {
                loadedPath = XpoDefault.ConnectionString;
                live.Clear();
                records = new Dictionary<string, Dictionary<int, Dictionary<string, object>>>();
                if (File.Exists(loadedPath))
                    using (FileStream file = File.OpenRead(loadedPath))
                        records = (Dictionary<string, Dictionary<int, Dictionary<string, object>>>)new BinaryFormatter { Binder = new RecordsBinder() }.Deserialize(file);
            }
            if (!records.TryGetValue(type.FullName, out var table))
                records[type.FullName] = table = new Dictionary<int, Dictionary<string, object>>();
            return table;
        }

        // The data file holds only the records' dictionaries: no other type is read from it.
        sealed class RecordsBinder : SerializationBinder
        {
            static readonly Type[] Types = { typeof(Dictionary<string, Dictionary<int, Dictionary<string, object>>>), typeof(Dictionary<int, Dictionary<string, object>>), typeof(Dictionary<string, object>),
                typeof(KeyValuePair<string, Dictionary<int, Dictionary<string, object>>>), typeof(KeyValuePair<int, Dictionary<string, object>>), typeof(KeyValuePair<string, object>),
                EqualityComparer<string>.Default.GetType(), EqualityComparer<int>.Default.GetType() };

            public override Type BindToType(string assemblyName, string typeName) =>
                Types.FirstOrDefault(t => t.FullName == typeName) ?? throw new SerializationException("Unexpected type in the data file: " + typeName);
        }

        // The last key given to each type, kept as the one record of a table of its own.
        static Dictionary<string, object> LastKeys()
        {
            var table = Table(typeof(KeyAttribute));
            if (!table.TryGetValue(0, out var lastKeys)) table[0] = lastKeys = new Dictionary<string, object>();
            return lastKeys;
        }

        static void Write()
        {
            using (FileStream file = File.Create(loadedPath))
                new BinaryFormatter().Serialize(file, records);
        }

        static XPLiteObject Get(Type type, int key, Session session)
        {
            if (!Table(type).TryGetValue(key, out var record)) return null;
            if (live.TryGetValue((type, key), out XPLiteObject obj)) return obj;
            obj = (XPLiteObject)Activator.CreateInstance(type, session);
            live[(type, key)] = obj;
            Fill(obj, record);
            return obj;
        }

        static void Fill(XPLiteObject obj, Dictionary<string, object> record)
        {
            foreach (PropertyInfo p in Members(obj.GetType()))
            {
                // A null value sets a value type to its default.
                Type type = p.PropertyType;
                record.TryGetValue(p.Name, out object value);
                if (value is int key && typeof(XPLiteObject).IsAssignableFrom(type)) value = Get(type, key, obj.Session);
                if (value != null && type.IsEnum) value = Enum.ToObject(type, value);
                p.SetValue(obj, value is byte[] bytes ? bytes.Clone() : value);
            }
        }

        static void Store(XPLiteObject obj)
        {
            Type type = obj.GetType();
            var table = Table(type);
            int key = KeyOf(obj);
            if (key == 0 && KeyProperty(type).GetCustomAttribute<KeyAttribute>().AutoGenerate)
            {
                // As in a database, no key is given twice: the last one given stays in the file.
                var lastKeys = LastKeys();
                key = Math.Max(table.Count == 0 ? 0 : table.Keys.Max(), lastKeys.TryGetValue(type.FullName, out object last) ? (int)last : 0) + 1;
                lastKeys[type.FullName] = key;
                KeyProperty(type).SetValue(obj, key);
            }
            // Registered before the values are stored, so a reference saved on the way cannot take this key.
            var record = new Dictionary<string, object>();
            table[key] = record;
            live[(type, key)] = obj;
            foreach (PropertyInfo p in Members(type))
            {
                object value = p.GetValue(obj);
                if (value is XPLiteObject reference)
                {
                    if (!Table(reference.GetType()).ContainsKey(KeyOf(reference))) Store(reference);
                    value = KeyOf(reference);
                }
                record[p.Name] = value is Enum ? Convert.ToInt64(value) : value is byte[] bytes ? bytes.Clone() : value;
            }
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
            Session = session;
            Session.Collections.Add(new WeakReference<IList>(this));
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

        // Refills the list from the store with one Reset.
        public void Reload()
        {
            RaiseListChangedEvents = false;
            Clear();
            foreach (T item in Session.Select<T>(criteria)) Add(item);
            RaiseListChangedEvents = true;
            IsLoaded = true;
            ResetBindings();
        }
    }

    // Each enumeration reads the store as it is at that moment.
    public class XPQuery<T> : IEnumerable<T> where T : XPLiteObject
    {
        readonly Session session;

        public XPQuery(Session session) { this.session = session; }

        public IEnumerator<T> GetEnumerator() => session.Select<T>(null).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
