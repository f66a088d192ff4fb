/*
 * Gives access to a cache data store through a get-only property, plus a parameterless save.
 */
namespace Galdalin.KnowledgeCoach.OpenXMLWordRenderer
{
    public interface ICustomXmlDataManager
    {
        /// <summary>
        /// 获取缓存字典
        /// </summary>
        ICacheDataStore CachedDataStore
        {
            get;
        }
        /// <summary>
        /// 保存XML数据
        /// </summary>
        void Save();
    }
}
