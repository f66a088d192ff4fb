using Galdalin.Engagement.DataAccess;

namespace Galdalin.Engagement.Schema
{
    /// <summary>
    /// The engagement schema's name for the workpaper type of a TorreZa Excel workpaper, which ThisWorkbook compares
    /// with DBAccessMgr.GetWorkpaperType: the knowledge-tools type (SmartTools, stored as 1000; 117's KT_WP).
    /// </summary>
    internal static class WorkpaperType
    {
        public const DBAccessMgr.WorkpaperType ktExcelWorkpaper = DBAccessMgr.WorkpaperType.SmartTools;
    }
}
