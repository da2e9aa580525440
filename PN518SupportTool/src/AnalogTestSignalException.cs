/*
 * Exception type with an optional message and nothing added beyond it.
 */
using System;

public class AnalogTestSignalException : Exception
{
    public AnalogTestSignalException() { }
    public AnalogTestSignalException(string message) : base(message) { }
}
