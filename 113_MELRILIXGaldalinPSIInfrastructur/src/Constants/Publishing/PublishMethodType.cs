using System;
using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Publishing
{
    /// <summary>
    /// Publish Method Type
    /// </summary>
    public enum PublishMethodType
    {
        /// <summary>
        /// Capture meta data
        /// </summary>
        [XmlEnum("0")]
        CaptureMetaData = 0,

        /// <summary>
        /// Commit meta data
        /// </summary>
        [XmlEnum("1")]
        CommitMetaData = 1
    }
}
