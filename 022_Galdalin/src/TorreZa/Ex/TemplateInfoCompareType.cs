namespace Galdalin.TorreZa.Ex
{
    /// <summary>
    /// The orders DiscoveredKTTemplateList sorts by (its Compare switches on them; its unset sort value is -1).
    /// The tree never numbers them: these numbers collide with no other.
    /// </summary>
    public enum TemplateInfoCompareType
    {
        SortByParentGUID = 0,
        FileName = 1
    }
}
