/*
 * Reads and writes MetadataStorage at a file path, and Serialize reports success as a bool.
 */
namespace Galdalin.CommonLibrary.AWS;

public interface IDownloadMetadataSerializer
{
	DeserializeResult<MetadataStorage> Deserialize(string path);

	bool Serialize(string path, MetadataStorage storage);
}
