/*
 * Tests SuperLogger's console output by redirecting Console.Out into a string while code runs. One
 * test invokes the library assembly's entry point and parses the log with regexes to check order,
 * customer IDs, timings and the final Error entry. The other test logs a single exception with one
 * data item and matches the whole output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using CustomLogging;
using Xunit;

// the tests capture the console, so none may run beside another
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConsoleAppExample.Tests
{
    public class SuperLoggerTests
    {
        /// <summary>
        /// The finally block restores the real writer even if the action throws. In that case the
        /// exception propagates and the captured text is never returned.
        /// </summary>
        static string Capture(Action action)
        {
            TextWriter stdout = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(stdout);
            }
            return output.ToString();
        }

        [Fact]
        public void DemoLogsEachCustomerThenTheStoredProcFailure()
        {
            // The entry point is invoked with one argument, an empty string array, as the args of
            // a Main(string[]).
            string log = Capture(() => typeof(SuperLogger).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));

            // Group 1 captures the milliseconds, and group 2 captures the CustomerID on the data
            // line after the header.
            MatchCollection perf = Regex.Matches(log, @"\[Performance\] SuperLoggerCustomerProcess took (\d+) ms\s+CustomerID=(\d+)");
            // the failing customer 101 is still timed, without the one second sleep
            Assert.Equal(4, perf.Count);
            Assert.Equal(new[] { "23", "64", "90", "101" }, new[] { perf[0].Groups[2].Value, perf[1].Groups[2].Value, perf[2].Groups[2].Value, perf[3].Groups[2].Value });
            // Only the first three customers must take at least 1000 ms.
            for (int i = 0; i < 3; i++)
            {
                Assert.True(int.Parse(perf[i].Groups[1].Value) >= 1000);
            }

            // IndexOf returns -1 when the text is absent, which fails the lower bound. So this
            // asserts that the Information entry exists and comes before the first Performance
            // entry.
            Assert.InRange(log.IndexOf("[Information] Just because...."), 0, perf[0].Index);
            // Matching against the text from the last Performance entry onward, ending in \s*$,
            // requires the Error entry to follow it and end the log.
            Assert.Matches(
                @"\[Error\] StoredProcException: Stored proc failed for some reason\.\.\.\s+StoredProcName=yourStoredProcName\s+Parameters=param1=101\s+" +
                @"InnerException ApplicationException: The database would have failed here\.\.\.\.\s+CustomerId=101\s*$",
                log.Substring(perf[3].Index));
        }

        [Fact]
        public void PlainExceptionWithoutInnerLogsOnlyItselfAndTheData()
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("Key", "value");

            string log = Capture(() => SuperLogger.WriteLog(new InvalidOperationException("boom"), SuperLoggingCategory.Error, data));

            // ^\S+ matches the round-trip timestamp, which contains no spaces.
            Assert.Matches(@"^\S+ \[Error\] InvalidOperationException: boom\s+Key=value\s*$", log);
        }
    }
}
