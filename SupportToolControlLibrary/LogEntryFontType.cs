namespace SupportToolControlLibrary.MVM.MessageDefinitions.General
{
    /// <summary>
    /// The face a LogViewer entry is written in.
    /// </summary>
    public enum LogEntryFontType
    {
        NORMAL
    }
}
