/*
 * Deletes every DLL matching any of three fixed file-name patterns from the top level of one
 * directory; a missing directory is skipped.
 */
namespace Hotfix.Infrastructure.Helpers
{
    public static class KcExtensions
    {
        public static void DeleteAll(string dirPath)
        {
            FileHelper.DeleteFiles(dirPath, "Galdalin.KnowledgeCoach.Base.FS*.dll");
            FileHelper.DeleteFiles(dirPath, "Galdalin.KnowledgeCoach.Base.SAS*.dll");
            FileHelper.DeleteFiles(dirPath, "Galdalin.KnowledgeCoach.Extension.*.dll");
        }
    }
}
