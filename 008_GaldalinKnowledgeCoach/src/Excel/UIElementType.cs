namespace Galdalin.KnowledgeCoach.Excel
{
    public enum UIElementType
    {
        /// <summary>
        /// None is the zero value, so an unset field of this type reads as None.
        /// </summary>
        None,
        Table,
        TableHeader,
        Row,
        Paragraph,
        EmptyRow,
        Tip,
        // Members the VSTO facade's Excel drill-down (012) uses, added at the end.
        TableCell,
        TableRow,
        TitlePage
    }   
}
