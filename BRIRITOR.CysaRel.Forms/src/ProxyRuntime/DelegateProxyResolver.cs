/*
 * Fills the public static fields of a type, found by metadata token in this assembly's manifest
 * module, with delegates to methods resolved from each field's own token.
 */
using System;

namespace ProxyRuntime
{
    internal class DelegateProxyResolver
    {
        internal delegate void ProxyHandler(object o);

        internal static System.Reflection.Module manifestModule;

        static DelegateProxyResolver()
        {
            manifestModule = typeof(DelegateProxyResolver).Assembly.ManifestModule;
        }

        internal static void BindProxyDelegates(int typemdt)
        {
            // 0x02000000 is the TypeDef table prefix, so typemdt is a row number in that table.
            Type type = manifestModule.ResolveType(0x02000000 + typemdt);
            System.Reflection.FieldInfo[] fs = type.GetFields();
            foreach (System.Reflection.FieldInfo o in fs)
            {
                System.Reflection.MethodInfo method = (System.Reflection.MethodInfo)manifestModule.ResolveMethod(o.MetadataToken + 0x06000000);
                // The resolved type is both the holder of the static fields and the delegate type
                // that is created. CreateDelegate throws if the method's signature does not fit
                // that type.
                o.SetValue(null, Delegate.CreateDelegate(type, method));
            }
        }
    }
}
