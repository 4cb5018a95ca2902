/*
 * Provides an empty static constructor, instance constructor and Initialize method, so calling
 * Initialize has no effect.
 */
using System.Runtime.CompilerServices;

namespace RuntimeSupport
{
	internal class RuntimeStub
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		static RuntimeStub()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RuntimeStub()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}

		private static bool initialized;
	}
}
