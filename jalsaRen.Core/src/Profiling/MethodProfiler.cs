/*
 * Same timing as CodeBlockProfiler, with the description built from the calling method's name,
 * e.g. "Save method".
 */
namespace jalsaRen.Core.Profiling
{
    using System.Diagnostics;

    public class MethodProfiler : CodeBlockProfiler
    {
        public MethodProfiler(double estimatedTime = 10) : base(GetDescription(), estimatedTime)
        {
        }

        private static string GetDescription()
        {
            var stackTrace = new StackTrace();
            // Frame 0 is GetDescription and frame 1 this constructor, so frame 2 is the method
            // that created the profiler.
            var methodName = stackTrace.GetFrame(2).GetMethod().Name;

            return $"{methodName} method";
        }
    }
}
