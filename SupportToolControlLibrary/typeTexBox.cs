/// <summary>
/// Whether a TextBoxBinHex can be edited (TextBoxBinHex.type). It stands outside any namespace,
/// like the tool's own enums in MessageEnum.cs, because MainWindow.cs sets it without importing
/// SupportToolControlLibrary.
/// </summary>
public enum typeTexBox
{
    EDITABLE,
    NOTEDITABLE
}
