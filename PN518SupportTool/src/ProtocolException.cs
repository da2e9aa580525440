using System;

/// <summary>
/// Thrown when the name of a protocol is empty or only spaces.
/// </summary>
public class ProtocolException : Exception
{
    public ProtocolException() { }
    public ProtocolException(string message) : base(message) { }
}
