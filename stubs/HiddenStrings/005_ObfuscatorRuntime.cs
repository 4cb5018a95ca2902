// STAND-IN for the obfuscator's runtime start-up calls of part 005 (see README, "stubs/").
// The protected build calls these at the start of constructors to set up its runtime; the runtime is not
// part of this source. Here they do nothing.
namespace eIQAJ3BrGWBNhiB9AM
{
    internal static class edJcH9OrQ64WNrbZRf
    {
        internal static void X9sXM36zHdv2p()
        {
        }
    }
}

namespace RuntimeProtection
{
    internal static class RuntimeGuard
    {
        internal static void Initialize()
        {
        }
    }
}
