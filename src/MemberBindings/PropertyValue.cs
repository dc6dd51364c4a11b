/*
 * Holds a reflected member together with its type and whether it is static.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace MemberBindings
{
    internal struct PropertyValue
    {
        public MemberInfo Info;
        public bool IsStatic;
        public Type Type;
    }
}
