/*
 * Defines an attribute allowed only on classes, which tags a class with a name, an optional
 * instance property name, a global-configuration flag and an order. Order always starts at 0 and
 * can be changed by setting the property afterwards.
 */
using System;

namespace HSD
{
    [AttributeUsage(AttributeTargets.Class)]
    class Component : Attribute
    {
        /// <summary>
        /// The name-only form passes null as the instance property name and true for the
        /// global-configuration flag.
        /// </summary>
        public Component(string name)
            : this(name, null, true)
        {}

        public Component(string name, string instancePropertyName, bool useGlobalConfigType)
        {
            Name = name;
            InstancePropertyName = instancePropertyName;
            DeviceClassCfgGlobal = useGlobalConfigType;
            Order = 0;
        }


        public string Name
        {
            get;
            set;
        }

        public string InstancePropertyName
        {
            get;
            set;
        }

        public bool DeviceClassCfgGlobal
        {
            get;
            set;
        }

        public int Order
        {
            get;
            set;
        }
    }
}
