// Enums 041 reads that are declared nowhere in the tree; only the members it uses.
namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// How BaseWorkpaperDefinitionList sorts (stored in its int SortType; 0, the default, is by name).
    /// </summary>
    public enum SortingFormat
    {
        NAME = 0,
        NAMEGROUP = 1
    }

    /// <summary>
    /// The DataBindingTypeID of a workpaper (0 when it has no binding). AuditArea is 1 as in DataBindingType.AuditArea;
    /// the value of InCharge is not given anywhere in the tree.
    /// </summary>
    public enum BoundWorkpaperType
    {
        None = 0,
        AuditArea = 1,
        InCharge = 2
    }
}
