using System;
using System.Windows.Controls;
using System.Collections.Generic;

namespace PN518SupportTool.classes
{
  /// <summary>
  /// Specify an object which you can use as a Message Input
  /// </summary>
  public class MessageInput
  {
    /// <summary>
    /// Input parameter name
    /// </summary>
    private string parameter;
    /// <summary>
    /// input parameter value
    /// </summary>
    private byte[] parameter_value;


    /// <summary>
    /// Constructor messageInput
    /// </summary>
    /// <param name="parameter"> Input parameter name</param>
    /// <param name="value"> input parameter value</param>
    public MessageInput(string parameter, byte[] value)
    {
      this.parameter = parameter;
      // A null value is stored as a one-byte array, so getParameterValue never returns null.
      if (value == null)
      {
        this.parameter_value = new byte[1];
      }
      else
      {
        // The input is copied, so later changes to the caller's array do not reach the stored
        // value.
        parameter_value = new byte[value.Length];
        value.CopyTo(parameter_value, 0);
      }
    }
    /// <summary>
    /// return the input parameter name
    /// </summary>
    /// <returns>input parameter name</returns>
    public string getParameter()
    {
      return this.parameter;
    }

    /// <summary>
    /// return the input parameter Value
    /// </summary>
    /// <returns>input parameter value</returns>
    public byte[] getParameterValue()
    {
      return this.parameter_value;
    }

    /// <summary>
    /// Sets the parameter value of the input message
    /// </summary>
    /// <param name="value">Value sets as a parameter</param>
    public void setParameterValue(byte[] value)
    {
      // Same rule as the constructor: null becomes a one-byte array, anything else is copied.
      if (value == null)
      {
        this.parameter_value = new byte[1];
      }
      else
      {
        parameter_value = new byte[value.Length];
        value.CopyTo(parameter_value, 0);
      }
    }

  }
}
