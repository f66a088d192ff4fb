/*
 * Knowledge Coach title lookups by title version ID: the next-year title string and the current
 * title model.
 */
using System;
using Galdalin.Engagement.Data.DataModels.KCAdmin;

namespace Galdalin.Engagement.BL.Entities.Queries.KC
{
    public interface IKCTitleInfoQueries
    {
        string GetNextYearKCTile(Guid titleVersionID);
        KCTitleDataModel GetCurrentKCTitle(Guid titleVersionID);
    }
}
