/*
 * XML-serialized record of one cached download: when the source was last modified, its size, where
 * the cached copy lives and its source URI.
 */
using System;
using System.Xml.Serialization;
using System.Xml;

namespace Galdalin.CommonLibrary.AWS
{
    [Serializable]
	public class DownloadMetadata : ISelfValidate
	{
		[XmlElement("last-modified")]
		public DateTime LastModified { get; set; }

		[XmlElement("size")]
		public long Size { get; set; }

		[XmlElement("cache-path")]
		public string CacheFilePath { get; set; }

		[XmlElement("uri")]
		public XmlUri Uri { get; set; }

		/// <summary>
		/// LastModified is not checked, so a record with a default date still passes.
		/// </summary>
		public bool IsValid()
		{
			if (Size < 1)
				return false;

			if (string.IsNullOrWhiteSpace(CacheFilePath))
				return false;

			if (Uri == null)
				return false;

			return true;
		}
	}
}
