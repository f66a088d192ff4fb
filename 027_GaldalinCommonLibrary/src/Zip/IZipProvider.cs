/*
 * Zip, unzip and test-unzip for one file or an array of files, each with an optional password.
 * Defaults differ: zipping is non-recursive and unzipping is recursive, and TestUnZip takes no
 * destination path.
 */
namespace Galdalin.CommonLibrary.Zip;

public interface IZipProvider
{
	void Zip(string file, string zipFile, string password = "", bool recursive = false, bool preservePaths = false, string basePath = "");

	void Zip(string[] files, string zipFile, string password = "", bool recursive = false, bool preservePaths = false, string basePath = "");

	void UnZip(string zipFile, string file, string destination, string password = "", bool recursive = true);

	void UnZip(string zipFile, string[] files, string destination, string password = "", bool recursive = true);

	void TestUnZip(string zipFile, string file, string password = "");

	void TestUnZip(string zipFile, string[] files, string password = "");
}
