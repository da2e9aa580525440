using System.Windows.Controls;
using System.Collections.Generic;

namespace PN518SupportTool.classes
{
  /// <summary>
  /// abstract Message which can be used like a blackbox in our logging system
  /// </summary>
  public abstract class Message
  {
    /// <summary>
    /// Implementations expose one key, indexed inputs and outputs, and a text form for the log
    /// writer.
    /// </summary>
    public abstract KeyMessage getKey();
    public abstract List<MessageOutput> getOutput();
    public abstract MessageOutput getOutput(OutputType output);
    public abstract List<MessageInput> getInput();
    public abstract MessageInput getInput(string input);
    public abstract override string ToString();
  }
}
