/*
 * Icon choices for a message box, with None as 0 and hence the default value.
 */
namespace MELRILIX.CommonUIFramework.Controls
{
    public enum GALDALINMessageBoxImage
    {
        None,
        Error,
        Hand,
        Stop,
        Question,
        Exclamation,
        Warning,
        Information,
        Asterisk,
        Trash,
        SplitReturn, 
        TaxCaution
    }
}
