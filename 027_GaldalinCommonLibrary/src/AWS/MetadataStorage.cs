/*
 * Wraps a list of DownloadMetadata so XmlSerializer writes it as a download-metadata-storage root
 * holding a downloads array of meta-data elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Galdalin.CommonLibrary.AWS
{
    /// <summary>
    /// Encapsulated the download meta-data so we can serialize them.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "download-metadata-storage")]
    public class MetadataStorage
    {
        List<DownloadMetadata> _Files;

        [XmlArray(ElementName = "downloads"), XmlArrayItem("meta-data", typeof(DownloadMetadata))]
        public List<DownloadMetadata> Data
        {
            get
            {
                return _Files;
            }
            set
            {
                _Files = value;
            }
        }

        public MetadataStorage()
        {
            // Starting with an empty list keeps Data non-null, and a fresh instance serializes to
            // an empty downloads array.
            Data = new List<DownloadMetadata>();
        }

    }
}
