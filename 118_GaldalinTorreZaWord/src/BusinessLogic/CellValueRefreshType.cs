namespace Galdalin.TorreZa.Word.BusinessLogic
{
    /// <summary>
    /// What a refresh of a Word cell does (not in the tree; MergeCustomization hands an or-ed set of these to
    /// CellValues.RefreshContentsOfWordCell): calculate the cell's value where it is calculated, and write the
    /// workpaper's value into the Word cell. Flags; the tree never numbers them.
    /// </summary>
    [System.Flags]
    internal enum CellValueRefreshType : uint
    {
        CalculateIfNeeded = 1,
        UpdateFromWorkpaperToWord = 2
    }
}
