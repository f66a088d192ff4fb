namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Result returned from a message box. Its members do not line up by position with
    /// GALDALINMessageBoxDefaultButton, so convert between the two by name, never by integer cast.
    /// </summary>
    public enum GALDALINMessageBoxResult
    {
        None,
        Save,
        DontSave,
        Delete,
        DontDelete,
        Yes,
        No,
        Ok,
        Close,
        Cancel,
        Remove,
        DontRemove,
        TryAgain,
        Stop,
        Exit,
        Link,
        Skip,
        DontSkip,
        Open,
        Recover,
    }
}
