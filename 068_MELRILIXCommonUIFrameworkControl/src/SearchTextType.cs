/*
 * Two enums: a value is General or Keyword, and a date is Date or Keyword.
 */
namespace MELRILIX.CommonUIFramework.Controls
{
    public enum SelectedValueType
    {
        General,
        Keyword
    }
    public enum SelectedDateType
    {
        Date,
        Keyword
    }
}
