/*
 * Fills the public fields of a type, found by metadata token, with delegates bound to methods that
 * are also resolved by token through this assembly's manifest module.
 */
using System;

namespace DelegateBinding
{
    internal class DelegateResolver
    {
        internal static System.Reflection.Module ManifestModule;

        static DelegateResolver()
        {
            ManifestModule = typeof(DelegateResolver).Assembly.ManifestModule;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ResolveDelegates(int typeToken)
        {
            // Adding 0x2000000 turns the row index into a TypeDef token.
            Type type = ManifestModule.ResolveType(0x2000000 + typeToken);
            foreach (System.Reflection.FieldInfo field in type.GetFields())
            {
                // The field token already carries the 0x04 table prefix, so the sum falls in the
                // 0x0A MemberRef table at the field's row.
                System.Reflection.MethodInfo methodinfo = (System.Reflection.MethodInfo)ManifestModule.ResolveMethod(field.MetadataToken + 0x6000000);
                // The target passed is null, so only static fields can be set.
                field.SetValue(null, System.Delegate.CreateDelegate(type, methodinfo));
            }
        }

        internal delegate void ObjectCallback(object o);
    }
}
