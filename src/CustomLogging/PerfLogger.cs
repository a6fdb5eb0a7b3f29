/*
 * Times a piece of work and logs the result. The stopwatch starts when the instance is built. Stop
 * halts it and writes one Performance entry holding the name, the elapsed whole milliseconds and
 * the caller's data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CustomLogging
{
    /// <summary>
    /// Starts timing when it is created; Stop() writes the elapsed milliseconds through SuperLogger.
    /// </summary>
    public class PerfLogger
    {
        private readonly Stopwatch stopwatch = Stopwatch.StartNew();
        private readonly string name;
        /// <summary>
        /// This is the caller's dictionary, kept by reference, so changes made to it before Stop
        /// show in the entry.
        /// </summary>
        private readonly Dictionary<string, object> timerInfo;

        public PerfLogger(string name, Dictionary<string, object> timerInfo)
        {
            this.name = name;
            this.timerInfo = timerInfo;
        }

        /// <summary>
        /// Calling Stop again writes another entry with the same elapsed time, because the
        /// stopwatch stays stopped.
        /// </summary>
        public void Stop()
        {
            stopwatch.Stop();
            SuperLogger.WriteLog(
                SuperLoggingCategory.Performance,
                String.Format("{0} took {1} ms", name, stopwatch.ElapsedMilliseconds),
                timerInfo);
        }
    }
}
