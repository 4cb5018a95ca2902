/*
 * Provides an Initialize entry point and constructors whose bodies are all empty, so calling
 * Initialize or creating an instance performs no work.
 */
namespace ModuleSupport
{
	internal class ModuleInitializer
	{
		private static bool initialized;

		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ModuleInitializer()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static ModuleInitializer()
		{
		}
	}
}
