// Stand-in for the TimeRuler profiling sample's PerformanceHelper (not served): it draws no
// timing bars and does nothing.
namespace TimeRulerLibrary
{
    public static class PerformanceHelper
    {
        public static void InitializeWithGame(Microsoft.Xna.Framework.Game game) { }
    }
}
