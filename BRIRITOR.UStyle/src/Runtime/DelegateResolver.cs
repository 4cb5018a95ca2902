/*
 * Fills the static delegate fields of a type found by metadata token: each field's token, offset
 * by a constant, is resolved to a method, and a delegate to it is stored in the field.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace BRIRITOR.UStyle.Runtime
{
	internal class DelegateResolver
	{
		static DelegateResolver()
		{
			s_Module = typeof(DelegateResolver).Assembly.ManifestModule;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResolveDelegates(int typemdt)
		{
			// Resolves the type token built from the passed number.
			Type type = DelegateResolver.s_Module.ResolveType(0x02000000 + typemdt);
			foreach (FieldInfo fieldInfo in type.GetFields())
			{
				MethodInfo method = (MethodInfo)DelegateResolver.s_Module.ResolveMethod(fieldInfo.MetadataToken + 100663296);
				fieldInfo.SetValue(null, Delegate.CreateDelegate(type, method));
			}
		}

		internal static Module s_Module;

		internal delegate void ObjectHandler(object o);
	}
}
