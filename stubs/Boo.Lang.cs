// Replacement for the part of Boo.Lang.dll (Boo's runtime, which the decompiled UnityScript scripts
// call and which no registry serves) that the game's scripts use: written from those calls.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // The value itself when it already is of the type, else converted to it.
        public static object Coerce(object value, Type toType)
        {
            return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
        }

        // UnityScript's string + anything: the concatenation.
        public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
    }
}
