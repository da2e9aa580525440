/*
 * Exception with default and message constructors; ProtocolConfiguration throws it for blank
 * names.
 */
using System;

public class OutputPinException : System.Exception
{


    public OutputPinException() : base()
    {

    }

    public OutputPinException(String message) : base(message)
    {

    }
}
