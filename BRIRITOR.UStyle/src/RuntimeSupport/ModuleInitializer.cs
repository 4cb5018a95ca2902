/*
 * Provides an internal Initialize entry point whose body is empty, so calling it has no effect.
 */
using System.Windows.Forms;
using BRIRITOR.UStyle;
using System.Runtime.CompilerServices;
namespace RuntimeSupport {
    internal class ModuleInitializer {
        private static bool initialized;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize() {
        }

    }
}
