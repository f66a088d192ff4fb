namespace ApplicationChecker.Enums
{
    /// <summary>
    /// Office programs by the name their ProgID starts with, e.g. "Excel" in "Excel.Application".
    /// </summary>
    public enum OfficeApplication
    {
        Excel,
        Word,
        Outlook
    }
}
