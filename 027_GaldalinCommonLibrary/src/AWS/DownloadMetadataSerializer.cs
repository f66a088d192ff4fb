/*
 * Reads and writes MetadataStorage as XML using one serializer built in the constructor. The path
 * overloads wrap the reader and writer overloads. They trace any exception and turn it into a
 * failed result or false instead of throwing.
 */
using Galdalin.CommonLibrary.Tracing;
using System;
using System.IO;
using System.Xml.Serialization;

namespace Galdalin.CommonLibrary.AWS
{
    public class DownloadMetadataSerializer : IDownloadMetadataSerializer
	{
		readonly XmlSerializer _serializer;

		public DownloadMetadataSerializer()
		{
			_serializer = new XmlSerializer(typeof(MetadataStorage));
		}

		/// <summary>
		/// Malformed XML throws here, and only the path overload catches it.
		/// </summary>
		public DeserializeResult<MetadataStorage> Deserialize(TextReader reader)
		{
			var ret = _serializer.Deserialize(reader) as MetadataStorage;
			if (ret == null)
				return DeserializeResult<MetadataStorage>.Fail("couldn't parse metadata file");

			return DeserializeResult<MetadataStorage>.Succeed(ret);
		}

		public DeserializeResult<MetadataStorage> Deserialize(string path)
		{
			try
			{
				using (var reader = new StreamReader(path))
				{
					return Deserialize(reader);
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				return DeserializeResult<MetadataStorage>.Fail(ex.Message);
			}
		}

		public void Serialize(TextWriter writer, MetadataStorage storage)
		{
			_serializer.Serialize(writer, storage);
		}

		public bool Serialize(string path, MetadataStorage storage)
		{
			try
			{
				// append: false truncates any existing file, so each save replaces the whole
				// metadata document.
				using (var writer = new StreamWriter(path, append: false))
				{
					Serialize(writer, storage);
					return true;
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				return false;
			}
		}
	}
}
