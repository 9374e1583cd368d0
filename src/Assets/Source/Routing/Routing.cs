// Holds the namespace that the scripts name in their usings.
namespace Assets.Source.Routing
{
    internal static class Routing
    {
    }
}
