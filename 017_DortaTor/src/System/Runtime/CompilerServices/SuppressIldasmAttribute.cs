/*
 * Sealed, parameterless marker attribute that carries no data; Assembly.cs applies it to the
 * assembly.
 */
using System;

namespace System.Runtime.CompilerServices
{
    public sealed class SuppressIldasmAttribute : Attribute
    {
        public SuppressIldasmAttribute()
        {
        }
    }
}
