/*
 * Defines an attribute allowed only on properties, which tags a property with a name, an optional
 * source value property path, a global-configuration flag and an order. Order always starts at 0.
 */
using System;

namespace HSD
{
    [AttributeUsage(AttributeTargets.Property)]
    class Parameter : Attribute
    {
        /// <summary>
        /// The name-only form passes null as the source path and true for the global-configuration
        /// flag.
        /// </summary>
        public Parameter(string name) : this(name, null, true)
        {}

        public Parameter(string name, string sourcePropPath, bool globalCfgValue)
        {
            Name = name;
            SourceValuePropertyName = sourcePropPath;
            IsGlobalConfiguration = globalCfgValue;
            Order = 0;
        }


        public string Name
        {
            get;
            set;
        }

        public string SourceValuePropertyName
        {
            get;
            set;
        }

        public bool IsGlobalConfiguration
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
