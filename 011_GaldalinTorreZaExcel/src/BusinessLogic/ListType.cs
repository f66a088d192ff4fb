namespace Galdalin.TorreZa.Excel.BusinessLogic
{
    /// <summary>
    /// The title lists a workpaper's properties are chosen from; GetList takes the list by this name (e.g.
    /// "list_Industries", the list 022's template generator reads the titles from). The Word workbook (118) declares
    /// the same names for itself.
    /// </summary>
    internal enum ListType
    {
        list_WorkpaperTypes,
        list_Industries,
        list_EngagementTypes,
        list_WorkpaperSources
    }
}
