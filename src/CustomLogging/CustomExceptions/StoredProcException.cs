using System;

namespace CustomLogging.CustomExceptions
{
    /// <summary>
    /// A failed stored procedure call: keeps the procedure's name and parameters for the log.
    /// </summary>
    public class StoredProcException : Exception
    {
        public StoredProcException(string message, string storedProcName, string parameters, Exception innerException)
            : base(message, innerException)
        {
            StoredProcName = storedProcName;
            Parameters = parameters;
        }

        public string StoredProcName { get; private set; }

        public string Parameters { get; private set; }
    }
}
