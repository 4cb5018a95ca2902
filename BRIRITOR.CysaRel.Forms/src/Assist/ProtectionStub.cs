/*
 * Exposes an Initialize method whose body is empty, so calling it changes no state.
 */
using System.Runtime.CompilerServices;
namespace BRIRITOR.CysaRel.Forms.Assist
{
	/// <summary>
	/// Auto generated code.
	/// </summary>
	internal class ProtectionStub
	{

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}

		static bool isInitialized;
	}
}
