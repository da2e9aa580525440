using System;

/// <summary>
/// Thrown when E2PROM regions overlap or a region gets more data than its length.
/// </summary>
public class E2PROMmappingException : Exception
{
    public E2PROMmappingException() { }
    public E2PROMmappingException(string message) : base(message) { }
}
