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
    /// Buttons of a message dialog. YESNOCANCEL is a kind of its own, whose dialog answers OK or
    /// Ignore (DialogHelper); YesNoCancel answers Yes, as its callers ask.
    /// </summary>
    public enum DialogButtons
    {
        Ok,
        OkCancel,
        YesNo,
        YesNoCancel,
        OKCANCEL = OkCancel,
        YESNOCANCEL = YesNoCancel + 1 // after OKCANCEL it would count on from it and equal YesNo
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
