// Stand-in for two helper libraries: only `using` lines name these namespaces, so each holds just an empty anchor type.
namespace _7766Lib
{
    /// <summary>Makes the namespace exist.</summary>
    internal static class Anchor
    {
    }
}

namespace GameUtils
{
    /// <summary>Makes the namespace exist.</summary>
    internal static class Anchor
    {
    }
}
