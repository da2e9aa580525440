/*
 * Exception with default and message constructors; BitRegister throws it for out-of-range bit
 * positions.
 */
using System;
using BraviNor;

public class RegisterLayoutException : System.Exception
{
    public RegisterLayoutException()
        : base()
    { }

    public RegisterLayoutException(String message)
        : base(message)
    { }
}
