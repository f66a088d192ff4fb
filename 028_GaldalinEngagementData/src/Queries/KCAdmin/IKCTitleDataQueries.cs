/*
 * Looks up a KC title by title version guid, returning either the current model or next year's
 * title as a string.
 */
using Galdalin.Engagement.Data.DataModels.KCAdmin;
using System;

namespace Galdalin.Engagement.Data.Queries.KCAdmin
{
    public interface IKCTitleDataQueries
    {
        KCTitleDataModel GetCurrentKCTitle(Guid titleVersionID);
        string GetNextYearKCTile(Guid titleVersionID);
    }
}
