/*
 * Copies tickmark image files into the tickmark database directory and resolves or checks their
 * paths there.
 */
namespace Galdalin.TrialBalance.BL.Tickmarks
{
    public interface ITickmarkFilsystem
    {
        string TickmarkDatabaseDirectory { get; }

        void CopyImageFileToDbPath(string filePath);

        string DbFilePath(string filePath);

        bool ImageExists(string filename);
    }
}
