/*
 * Gets a file's hash as bytes and compares two files by hash.
 */
namespace Galdalin.CommonLibrary.Hash;

public interface IFileHasher
{
	byte[] GetFileHash(string filepath);

	bool IsHashDifferent(string sourceFilePath, string targetFilePath);
}
