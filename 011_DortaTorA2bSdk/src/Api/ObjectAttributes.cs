using System;

namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// Class-level attributes: the display name of an SDK object.
    /// </summary>
    public static class ObjectAttributes
    {
        [AttributeUsage(AttributeTargets.Class, Inherited = false)]
        public sealed class ObjectName : Attribute
        {
            public ObjectName(string name)
            {
                Name = name;
            }

            public string Name { get; }
        }
    }
}
