/*
 * Path operations behind an interface: combining paths, splitting out names, directories and
 * extensions, changing an extension, and getting the temp directory.
 */
namespace Galdalin.Engagement.BL
{
    public interface IWrapPath
    {
        string Combine(string path1, string path2);
        string ChangeExtension(string path, string extension);
        string GetExtension(string path);
        string GetTempPath();
        string FileNameWithoutExtension(string path);
        string FileName(string path);

        string GetDir(string fullPathToFile);
    }
}
