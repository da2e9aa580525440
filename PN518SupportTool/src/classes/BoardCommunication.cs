/*
 * Sets up the board abstraction layer by creating an Abend, initialising it from ARMBoard.dll and
 * then opening its port, and closes that port again on request. Each library call's status is
 * folded into one StatusMessage through PN518GUI_Tools.CheckSuccess, and a TraceMessage naming the
 * step is appended to it. getBal returns null until BALInit has run.
 */
using System;
using BraviNor;
using BraviNor.Bal;


namespace PN518SupportTool.classes
{
  internal class BoardCommunication
  {
    /// <summary>
    /// Abrstract Bal class (Bal type)
    /// </summary>
    private Abend balAbend;
    /// <summary>
    /// Initilize Board Abstraction Layer
    /// You chose the corect Abstract layer
    /// </summary>
    /// <returns></returns>
    public StatusMessage BALInit()
    {
      StatusMessage sm = new StatusMessage(new BraviNor.Status_t(), "BAL Initialization",LogEventType.COMMAND_STATUS_SUCCESS, null);
      this.balAbend = new Abend(); 
      // CheckSuccess updates sm by reference; the type check below is the only place where a
      // failed Init is detected.
      PN518GUI_Tools.CheckSuccess(this.balAbend.Init("ARMBoard.dll"), ref sm);

      TraceMessage trace_bal_init = new TraceMessage(KeyMessage.BAL_INIT);
      sm.addMessage(trace_bal_init);
      // On failure the step's error text from LogKeyMessage is appended, and OpenPort is never
      // attempted.
      if(!(sm.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS)))
      {
        sm.setInformation(sm.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.BAL_INIT).string_error);
        return sm;
      }

      // Only reached after a successful Init.
      PN518GUI_Tools.CheckSuccess(this.balAbend.OpenPort(), ref sm);

      trace_bal_init = new TraceMessage(KeyMessage.BAL_OPENPORT);
      sm.addMessage(trace_bal_init);

      if (!(sm.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS)))
      {
        sm.setInformation(sm.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.BAL_OPENPORT).string_error);
        return sm;
      }
      return sm;
    }


    /// <summary>
    /// Closes a port object
    /// </summary>
    /// <returns>return the status message information about this action</returns>
    public StatusMessage closePort()
    {
      StatusMessage sm = new StatusMessage(new BraviNor.Status_t(), "BAL ClosePort", LogEventType.COMMAND_STATUS_SUCCESS, null);
      // Any exception from ClosePort is discarded, including the NullReferenceException raised
      // when BALInit never ran, so sm then keeps its initial success type.
      try
      {
        PN518GUI_Tools.CheckSuccess(this.balAbend.ClosePort(), ref sm);
      }
      catch { }

      TraceMessage trace_closePort = new TraceMessage(KeyMessage.BAL_CLOSEPORT);
      sm.addMessage(trace_closePort);
      if (!(sm.getType().Equals(LogEventType.COMMAND_STATUS_SUCCESS)))
      {
        sm.setInformation(sm.getInformation() + "-->" + LogKeyMessage.getLogKey(KeyMessage.BAL_CLOSEPORT).string_error);
        return sm;
      }

      return sm;
    }



    public Abend getBal()
    {
      return this.balAbend;
    }
  }
}
