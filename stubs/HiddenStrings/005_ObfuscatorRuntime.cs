// STAND-IN for the obfuscator's runtime start-up calls of part 005 (see README, "stubs/").
// The protected build calls these at the start of constructors to set up its runtime; the runtime is not
// part of this source. Here they do nothing.
namespace ObfuscatorRuntime
{
    internal static class RuntimeStartup
    {
        internal static void Initialize()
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
