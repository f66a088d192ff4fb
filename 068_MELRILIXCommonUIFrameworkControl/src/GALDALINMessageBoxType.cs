namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Kind of message box. The first member, SaveConfirmation, is the default value of an
    /// uninitialized field.
    /// </summary>
    public enum GALDALINMessageBoxType
    {
        SaveConfirmation,
        DeleteConfirmation,
        DefaultConfirmtion,
        Error,
        Custom,
        Warning,
        Information,
        RemoveItemConfirmation,

        // Names the portal SDK (082) uses for the confirmation box; aliases, listed last.
        Confirm = DefaultConfirmtion,
        OkCancel = DefaultConfirmtion
    }
}
