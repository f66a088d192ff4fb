namespace ApplicationChecker.Models
{
    /// <summary>
    /// One sort choice: the text shown and the name of the property it sorts by.
    /// </summary>
    public class ComboboxItemModel
    {
        public string Text { get; set; }
        public object Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
