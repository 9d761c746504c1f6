namespace QuariNex.Platform.Client.Common
{
    /// <summary>
    /// Kind of a message dialog (sets its icon and title).
    /// </summary>
    public enum DialogTypes
    {
        Information,
        Question,
        Warning,
        Error
    }

    /// <summary>
    /// Buttons of a message dialog.
    /// </summary>
    public enum DialogButtons
    {
        Ok,
        OkCancel,
        YesNo,
        YesNoCancel,
        OKCANCEL = OkCancel,
        YESNOCANCEL = YesNoCancel
    }

    /// <summary>
    /// Answer of a message dialog.
    /// </summary>
    public enum DialogResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No,
        Ignore
    }
}
