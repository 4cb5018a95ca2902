// STAND-IN for the obfuscator's runtime start-up call of part 014 (see README, "stubs/").
// The protected build calls it at the start of a constructor to set up its runtime; the runtime is not
// part of this source. Here it does nothing.
namespace BRIRITOR.Common.DBUtility.RJEntity
{
    internal static class DynamicOperation
    {
        internal static void DynamicInvoke()
        {
        }
    }
}
