namespace TELRITRO.Core
{
    /// <summary>
    /// Type of log entry
    /// </summary>
    public enum LogItemType
    {
        Message,
        Notice,
        Error,
        Warning,
        Debug,
        Send,
        Receive,
        Detail
    }
}
