// Stand-in for the framework's System.Management (WMI client classes), which Mono does not implement. Only the
// classes and members the programs use: ManagementObjectSearcher, ManagementClass, ManagementObject,
// ManagementBaseObject, ManagementObjectCollection and its enumerator, PropertyDataCollection and its
// enumerator, PropertyData, ManagementQuery, ObjectQuery, ManagementScope, ConnectionOptions and
// ManagementException, with the framework's signatures (the programs are compiled against its reference
// assembly). The queries are answered for this machine by Win32Classes.cs (from /proc, /sys, /dev and the
// stand-ins' settings).
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

[assembly: AssemblyTitle("System.Management")]
[assembly: AssemblyDescription("Stand-in for System.Management (WMI) under Mono")]
[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("4.8.0.0")]

namespace System.Management
{
    public enum ManagementStatus
    {
        NoError = 0,
        Failed = -2147217407,
        NotFound = -2147217406,
        InvalidClass = -2147217392,
        InvalidQuery = -2147217385,
    }

    public class ManagementException : SystemException
    {
        public ManagementException(ManagementStatus errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public ManagementStatus ErrorCode { get; private set; }
    }

    public class ConnectionOptions
    {
        public ConnectionOptions()
        {
        }
    }

    /// <summary>The namespace the queries go to; this stand-in answers for this machine's root\cimv2 only.</summary>
    public class ManagementScope
    {
        public ManagementScope(string path, ConnectionOptions options)
        {
        }
    }

    public abstract class ManagementQuery
    {
        public virtual string QueryString { get; set; }
    }

    public class ObjectQuery : ManagementQuery
    {
        public ObjectQuery(string query)
        {
            QueryString = query;
        }
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; set; }
    }

    public class PropertyDataCollection : ICollection, IEnumerable
    {
        private readonly List<PropertyData> properties;

        internal PropertyDataCollection(List<PropertyData> properties)
        {
            this.properties = properties;
        }

        /// <summary>A property the class does not have throws, as in WMI.</summary>
        public virtual PropertyData this[string propertyName]
        {
            get
            {
                foreach (PropertyData property in properties)
                {
                    if (string.Equals(property.Name, propertyName, StringComparison.OrdinalIgnoreCase))
                        return property;
                }
                throw new ManagementException(ManagementStatus.NotFound, "Not found");
            }
        }

        public int Count
        {
            get { return properties.Count; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)properties).CopyTo(array, index);
        }

        public PropertyDataEnumerator GetEnumerator()
        {
            return new PropertyDataEnumerator(properties);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public class PropertyDataEnumerator : IEnumerator
        {
            private readonly List<PropertyData> properties;
            private int index = -1;

            internal PropertyDataEnumerator(List<PropertyData> properties)
            {
                this.properties = properties;
            }

            public PropertyData Current
            {
                get { return properties[index]; }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                return ++index < properties.Count;
            }

            public void Reset()
            {
                index = -1;
            }
        }
    }

    public class ManagementBaseObject : Component
    {
        internal ManagementBaseObject(string className, List<PropertyData> properties)
        {
            ClassName = className;
            Properties = new PropertyDataCollection(properties);
        }

        internal string ClassName { get; private set; }

        public virtual PropertyDataCollection Properties { get; private set; }

        /// <summary>
        /// This indexer is get-only in this stub; the framework's indexer also sets the named
        /// property's value.
        /// </summary>
        public object this[string propertyName]
        {
            get { return Properties[propertyName].Value; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(string className, List<PropertyData> properties)
            : base(className, properties)
        {
        }
    }

    public class ManagementClass : ManagementObject
    {
        /// <summary>path: the class name, optionally after a namespace ("root\cimv2:Win32_ComputerSystem").</summary>
        public ManagementClass(string path)
            : base(path.Substring(path.LastIndexOf(':') + 1), new List<PropertyData>())
        {
        }

        public ManagementObjectCollection GetInstances()
        {
            // Every instance is built at once, so a class that Win32Classes does not know throws
            // here, not later when the collection is enumerated as in the framework.
            return new ManagementObjectCollection(Win32Classes.Instances(ClassName));
        }
    }

    public class ManagementObjectSearcher : Component
    {
        public ManagementObjectSearcher(string queryString)
        {
            Query = new ObjectQuery(queryString);
        }

        /// <summary>The scope is this machine's root\cimv2, whatever it names.</summary>
        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            Query = query;
        }

        public ObjectQuery Query { get; set; }

        /// <summary>Runs the WQL query ("SELECT * | p1, p2 FROM class [WHERE p op 'v' [AND ...]]").</summary>
        public ManagementObjectCollection Get()
        {
            // The query is parsed and run during this call, so a bad query or class throws
            // ManagementException from Get itself; by default the framework returns at once and
            // throws from the enumerator's MoveNext instead.
            return new ManagementObjectCollection(WqlQuery.Parse(Query.QueryString).Run());
        }
    }

    public class ManagementObjectCollection : ICollection, IEnumerable, IDisposable
    {
        private readonly List<ManagementBaseObject> objects;

        internal ManagementObjectCollection(List<ManagementBaseObject> objects)
        {
            this.objects = objects;
        }

        public int Count
        {
            get { return objects.Count; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)objects).CopyTo(array, index);
        }

        public void CopyTo(ManagementBaseObject[] objectCollection, int index)
        {
            objects.CopyTo(objectCollection, index);
        }

        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(objects);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// This stub holds no resources here, while the framework's Dispose releases the WMI
        /// objects the collection wraps.
        /// </summary>
        public void Dispose()
        {
        }

        public class ManagementObjectEnumerator : IEnumerator, IDisposable
        {
            private readonly List<ManagementBaseObject> objects;
            private int index = -1;

            internal ManagementObjectEnumerator(List<ManagementBaseObject> objects)
            {
                this.objects = objects;
            }

            public ManagementBaseObject Current
            {
                get { return objects[index]; }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                return ++index < objects.Count;
            }

            public void Reset()
            {
                index = -1;
            }

            public void Dispose()
            {
            }
        }
    }
}
