using System;

namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// Property-level attributes: the display name of an SDK object's property.
    /// </summary>
    public static class PropertyAttributes
    {
        [AttributeUsage(AttributeTargets.Property, Inherited = false)]
        public sealed class PropertyName : Attribute
        {
            public PropertyName(string name)
            {
                Name = name;
            }

            public string Name { get; }
        }
    }
}
