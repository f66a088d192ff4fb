/*
 * Describes a data source by cache type, model type, name, return type, source string and a path
 * resolver, all settable.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IDataSourceModel
    {
        CacheType DataCacheType { get; set; }
        DataSourceModelType DataSourceType { get; set; }
        string Name { get; set; }
        DataSourceReturnType ReturnType { get; set; }
        string Source { get; set; }
        BaseDataSourcePathResolver SourcePath { get; set; }
    }
}
