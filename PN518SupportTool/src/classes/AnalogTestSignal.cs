using System;

namespace PN518SupportTool.classes
{
  /// <summary>
  /// Describes an analog test signal
  /// </summary>
  public class AnalogTestSignal
  {
    /// <summary>
    /// parameter of the test signal
    /// </summary>
    private byte parameter;
    /// <summary>
    /// function bound to the analog test signal
    /// </summary>
    private string function;


    /// <summary>
    /// Constructor for the AnalogTestSignal
    /// </summary>
    /// <param name="parameter">parameter of the AnalogTestSignal</param>
    /// <param name="function">function of the AnalogTestSignal</param>
    public AnalogTestSignal(byte parameter, string function)
    {
      // A function made only of spaces counts as empty and is rejected; a null function throws
      // NullReferenceException here.
      if (function.Replace(" ", "") == "")
      {
        throw new AnalogTestSignalException("Function name of the AnalogTEstSignal must not be empty");
      }
      this.parameter = parameter;
      this.function = function;
    }



    /// <summary>
    /// Default getFunction
    /// </summary>
    /// <returns>return function name</returns>
    public string getFunction()
    {
      return this.function;
    }

    /// <summary>
    /// Default getParameter
    /// </summary>
    /// <returns>return parameter</returns>
    public byte getParameter()
    {
      return this.parameter;
    }


    /// <summary>
    /// For comparaison sake
    /// </summary>
    /// <param name="obj">obj with which we want to compare to</param>
    /// <returns>return true if the objects are either equals in function name or in parameters</returns>
    public override bool Equals(object obj)
    {
      // Throws InvalidCastException for a non-AnalogTestSignal and NullReferenceException for
      // null.
      AnalogTestSignal myObj = (AnalogTestSignal)obj;
      // Two signals are equal when either the function or the parameter matches, so this relation
      // is not transitive.
      return (myObj.getFunction() == this.function || myObj.getParameter() == this.parameter);
    }

    /// <summary>
    /// For comparaison sake
    /// </summary>
    /// <returns>return the hash code</returns>
    public override int GetHashCode()
    {
      // The hash is per instance, so signals that compare equal usually hash differently and
      // hashed collections will not find them as matches.
      return base.GetHashCode();
    }
  }
}
