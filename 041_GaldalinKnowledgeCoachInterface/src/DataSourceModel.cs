/*
 * Plain settable description of a data source: name, model type, source text, path resolver,
 * return type and cache type, with no behaviour of its own.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public class DataSourceModel : IDataSourceModel
    {
        #region "IDataSourceModel Members"
        public string Name { get; set; }
        public DataSourceModelType DataSourceType { get; set; }
        public string Source { get; set; }
        public BaseDataSourcePathResolver SourcePath { get; set; }
        public DataSourceReturnType ReturnType { get; set; }
        public CacheType DataCacheType { get; set; }
        #endregion
    }
}
