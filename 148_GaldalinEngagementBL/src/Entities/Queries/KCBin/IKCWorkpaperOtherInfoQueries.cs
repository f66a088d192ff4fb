/*
 * Returns a workpaper's other-info string; both guids are nullable.
 */
using System;

namespace Galdalin.Engagement.BL.Entities.Queries.KCBin
{
    public interface IKCWorkpaperOtherInfoQueries
    {
        string GetKcWorkpaperOtherInfo(Guid? binderGuid, Guid? workPaperGuid);
    }
}
