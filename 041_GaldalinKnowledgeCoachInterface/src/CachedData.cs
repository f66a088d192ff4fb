using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{

    /// <summary>
    /// Pairs a source object and key name with the IDREData that was produced for them.
    /// </summary>
    public class CachedData : IDisposable
    {
        /// <summary>
        /// To store the key name.
        /// This will be only used while storing the dollar path expression.
        /// </summary>
        public string KeyName
        { get; set; }
        /// <summary>
        /// To store the source data.
        /// Highly recommanded to change the data type to "IClientData" instead of hard coding to DataList.
        /// </summary>
        public Object SourceData
        { get; set; }
        /// <summary>
        /// To store the target data.
        /// </summary>
        public IDREData TargetData
        { get; set; }
        /// <summary>
        /// Constructor.
        /// </summary>
        public CachedData()
        {
            KeyName = string.Empty;
            SourceData = null;
            TargetData = null;
        }
        /// <summary>
        /// Dispose this object
        /// </summary>
        public void Dispose()
        {
            try
            {
                TargetData = null;
                SourceData = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
