/*
 * Fetches KC workpaper other-info text; both guid arguments are nullable.
 */
using System;

namespace Galdalin.Engagement.Data.Queries.KCBin
{
    public interface IKCWorkpaperOtherInfoDataQueries
    {
        string GetKcWorkpaperOtherInfo(Guid? binderGuid, Guid? workPaperGuid);
    }
}
