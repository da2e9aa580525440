using System;

/// <summary>
/// Thrown when the log cannot be written to the text file asked for.
/// </summary>
public class LogFileTextException : Exception
{
    public LogFileTextException() { }
    public LogFileTextException(string message) : base(message) { }
}
