/*
 * Exception type that carries an optional error message.
 */
using System;

public class FileLoaderException : Exception
{
    public FileLoaderException() { }
    public FileLoaderException(string message) : base(message) { }
}
