/*
 * Initialize has an empty body and is marked NoInlining, so each call remains a real call but does
 * no work.
 */
namespace BRIRITOR.Common.XmlEngine.Bootstrap
{
    using BRIRITOR.Common.XmlEngine.Loader;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;

    internal class InitializationHelper
    {
        private static bool initialized;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }
    }
}
