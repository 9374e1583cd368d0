// Holds the namespace that the scripts name in their usings.
namespace Assets.Source.Routine
{
    internal static class Routine
    {
    }
}
