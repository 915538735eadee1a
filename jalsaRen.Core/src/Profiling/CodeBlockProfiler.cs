/*
 * Times a block of code from construction to Dispose, so a using statement around the block
 * measures it, and writes a debug log line only when the elapsed time exceeds the estimate in
 * milliseconds (default 10). Example: a block taking 12.5 ms with the default estimate logs
 * "<description> took 12.5ms"; one taking 8 ms logs nothing.
 */
namespace jalsaRen.Core.Profiling
{
    using System;
    using System.Diagnostics;

    public class CodeBlockProfiler : IDisposable
    {
        private readonly double estimatedTime;

        private readonly string description;

        private readonly Stopwatch stopwatch = new Stopwatch();

        public CodeBlockProfiler(string description, double estimatedTime = 10)
        {
            this.description = description;
            this.estimatedTime = estimatedTime;
            this.stopwatch.Start();
        }

        public void Dispose()
        {
            this.stopwatch.Stop();
            double elapsedMilliseconds = this.stopwatch.Elapsed.TotalMilliseconds;

            if (elapsedMilliseconds > this.estimatedTime)
            {
                jalsaRen.Core.Logger.LogDebug($"{this.description} took {elapsedMilliseconds}ms");
            }
        }
    }
}
