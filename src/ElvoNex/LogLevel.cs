namespace ElvoNex
{
    /// <summary>
    /// The weight of a log entry; the callers' other spellings stand for the same levels.
    /// </summary>
    public enum LogLevel
    {
        Debug,
        Info,
        INFO = Info,
        Information = Info,
        Warning,
        Error,
        ERROR = Error,
        Fehler = Error
    }
}
