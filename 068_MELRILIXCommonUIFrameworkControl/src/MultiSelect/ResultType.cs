/*
 * Outcome of a multi-select action: None, Add, Replace or Export, None being 0.
 */
namespace MELRILIX.CommonUIFramework.Controls.MultiSelect
{
    public enum ResultType
    {
        None,
        Add,
        Replace,
        Export
    }
}
