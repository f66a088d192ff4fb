/*
 * Standard sender-plus-args event signature carrying a MultiSelectedItemEventArgs.
 */
namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
    public delegate void ComboGridItemIncluded(object sender, MultiSelectedItemEventArgs e);
}
