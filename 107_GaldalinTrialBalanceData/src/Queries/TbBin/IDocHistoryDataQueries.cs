/*
 * Updates document history for a workpaper identified by three GUIDs.
 */
using System;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IDocHistoryDataQueries
    {
        void UpdateDocHistTable(Guid fileroomGuid, Guid binderGuid, Guid workpaperGuid); 
    }
}
