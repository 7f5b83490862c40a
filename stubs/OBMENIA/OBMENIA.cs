// Stand-in for the OBMENIA library: files import the namespace and use nothing from it.
namespace OBMENIA
{
    internal static class ObmeniaNamespace { }
}
