// Part of the engine stand-in (UnityEngine): namespaces the files name in using-directives without using a type from them (UnityEngine.UI, UnityEngineInternal).
namespace UnityEngine.UI
{
    internal static class NamespaceMarker { }
}

namespace UnityEngineInternal
{
    internal static class NamespaceMarker { }
}
