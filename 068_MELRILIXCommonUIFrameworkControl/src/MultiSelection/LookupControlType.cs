/*
 * Kinds of lookup control; None is 0 and so the default value.
 */
namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
    public enum LookupControlType
    {
        None,
        Client,
        Staff,
        BusinessCode
    }
}
