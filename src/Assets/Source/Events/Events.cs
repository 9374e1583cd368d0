// Holds the namespace that the scripts name in their usings.
namespace Assets.Source.Events
{
    internal static class Events
    {
    }
}
