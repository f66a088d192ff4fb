/*
 * Delegate signatures for control events, each paired with its own event-arguments type, plus a
 * date-picker callback that takes the entered text and the null-value text and returns a bool.
 */
namespace MELRILIX.CommonUIFramework.Controls
{
    public delegate void CheckChangedEventHandler(object sender, CheckChangedEventArgs e);

    public delegate void ColumnSelectionChangedEventHandler(object sender, ColumnSelectionChangedEventArgs e);

    public delegate bool DatePickerValidateCallBack(string text, string nullValueText);

    public delegate void DateSelectionChangedEventHandler(object sender, DateSelectionChangedEventArgs e);

    public delegate void InvalidEntryEventHandler(object sender, InvalidEntryEventArgs e);
}
