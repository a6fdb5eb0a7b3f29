namespace CustomLogging
{
    /// <summary>
    /// The category written at the start of each SuperLogger entry.
    /// </summary>
    public enum SuperLoggingCategory
    {
        Information,
        Performance,
        Error
    }
}
