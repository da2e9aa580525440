using System;
using System.Collections.Generic;

namespace PN518SupportTool.classes
{
  /// <summary>
  /// Describes a group of debug signal group
  /// </summary>
  public class DebugSignalsGroup
  {
    /// <summary>
    /// A list of TestSignal
    /// </summary>
    private List<TestSignal> listTestSignal;
    /// <summary>
    /// Name of the DebugSIgnalsGroup (is shown to the user)
    /// </summary>
    private String name;
    /// <summary>
    /// group number of the debug signals group, reported when setting the debug signals group and the analog test signals
    /// </summary>
    private byte group;


    /// <summary>
    /// Constructor of the DebugSignalsGroup class
    /// </summary>
    /// <param name="listTestSignal">list of testsignals this DebugsignalsGroup represents</param>
    /// <param name="name">name of the DebugsignalsGroup</param>
    /// <param name="group">group number reported to the APIs SetDebugsignal and SetAnalogTestSignal</param>
    public DebugSignalsGroup(List<TestSignal> listTestSignal, String name, byte group)
    {
      if (name.Replace(" ", "") == "") throw new DebugSignalGroupException("Name of the DebugSignalGroup must not be empty");
      this.name = name;
      this.group = group;
      if (listTestSignal != null)
      {
        this.listTestSignal = new List<TestSignal>(listTestSignal);
      }
      else
      {
        this.listTestSignal = new List<TestSignal>();
      }
    }


    /// <summary>
    /// Returns the test signals wrapped in this debugsignals group
    /// </summary>
    /// <returns>list of test signals</returns>
    public List<TestSignal> getTestSignals()
    {
      return this.listTestSignal;
    }

    /// <summary>
    /// Returns the name of the debugsignals group
    /// </summary>
    /// <returns></returns>
    public String getName()
    {
      return this.name;
    }

    /// <summary>
    /// Returns the group number of the debugsignals group.
    /// The group number is reported to SetDebugSignal and SetAnalogTestSignal APIs
    /// </summary>
    /// <returns>group number of the debugsignals group</returns>
    public byte getGroup()
    {
      return this.group;
    }

    /// <summary>
  	/// For estetic and acessibility purpose
	  /// </summary>
  	/// <returns>return the enumerator of the test signal list</returns>
	    public List<TestSignal>.Enumerator GetEnumerator()
	    {
	      return listTestSignal.GetEnumerator();
	    }

    /// <summary>
    /// For comparaison purpose
    /// </summary>
    /// <param name="obj">obj</param>
    /// <returns>return true if the objects are either equals in group number or in its name</returns>
    public override bool Equals(object obj)
    {
      DebugSignalsGroup cObj = (DebugSignalsGroup)obj;
      return (cObj.getGroup() == this.getGroup() || cObj.getName() == this.getName());
    }

    /// <summary>
    /// For comparaison purpose
    /// </summary>
    /// <returns>return the hash code</returns>
    public override int GetHashCode()
    {
      return base.GetHashCode();
    }


  }
}
