/*
 * Formats log entries and prints them to the console. Both public overloads end in the internal
 * writer, which takes a category, a message and data. The exception overload first flattens the
 * exception chain into one multi-line message. For any StoredProcException in that chain, it adds
 * the procedure name and parameters. Each entry is a timestamped header line, followed by one
 * indented line for each data item.
 */
using System;
using System.Collections.Generic;
using CustomLogging.CustomExceptions;

namespace CustomLogging
{
    /// <summary>
    /// Writes each entry to standard output: the time, the category, the message, then each key
    /// and value of the data.
    /// </summary>
    public static class SuperLogger
    {
        public static void WriteLog(string message)
        {
            WriteLog(SuperLoggingCategory.Information, message, null);
        }

        /// <summary>
        /// ex must not be null, since ex.GetType() is called on it at once.
        /// </summary>
        public static void WriteLog(Exception ex, SuperLoggingCategory category, Dictionary<string, object> data)
        {
            // the exception first, then each inner exception down the chain
            string message = String.Format("{0}: {1}", ex.GetType().Name, ex.Message);
            // The loop also visits the outer exception, so its stored-proc lines come right after
            // the header. For example, a StoredProcException wrapping an ApplicationException
            // gives the name and parameters lines before the InnerException line.
            for (Exception curr = ex; curr != null; curr = curr.InnerException)
            {
                if (curr != ex)
                {
                    message += String.Format("{0}    InnerException {1}: {2}", Environment.NewLine, curr.GetType().Name, curr.Message);
                }

                StoredProcException spEx = curr as StoredProcException;
                if (spEx != null)
                {
                    message += String.Format("{0}    StoredProcName={1}{0}    Parameters={2}", Environment.NewLine, spEx.StoredProcName, spEx.Parameters);
                }
            }

            WriteLog(category, message, data);
        }

        internal static void WriteLog(SuperLoggingCategory category, string message, Dictionary<string, object> data)
        {
            // "O" is the round-trip format, so the timestamp has no spaces in it. DateTime.Now
            // gives local time.
            Console.WriteLine("{0:O} [{1}] {2}", DateTime.Now, category, message);

            // Null data, as passed by the message-only overload, writes only the header line.
            if (data != null)
            {
                foreach (KeyValuePair<string, object> item in data)
                {
                    Console.WriteLine("    {0}={1}", item.Key, item.Value);
                }
            }
        }
    }
}
