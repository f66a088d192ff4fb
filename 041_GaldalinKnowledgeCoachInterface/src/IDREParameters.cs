/*
 * Bundles the settable inputs to an IDREBaseDataStore request: a data source model, an expression
 * string, workpaper info and a binder ID.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IDREParameters
    {
        IDataSourceModel DataSourceModel { get; set; }
        string DataReferenceExpression { get; set; }
        IWorkpaperInfo WorkPaperInfo { get; set; }
        string BinderId { get; set; }
    }
}
