/*
 * Triggers reindexing of Knowledge Coach bin databases on machines where Knowledge Coach is
 * installed and which are not Citrix servers. It reads a reindex interval (default 9) and a force
 * flag (default false) from the WM registry key. It then passes both in a
 * ReindexKnowledgeCoachBinDatabasesRequest to the data context's request sink, and any exception
 * is discarded.
 */
using System;
using PostSharp.Aspects;

using Galdalin.Engagement.Data.Commands.KnowledgeCoach;
using Galdalin.Engagement.Common;
using Galdalin.CommonLibrary;

namespace Galdalin.Engagement.BL.Features.AppChecker
{
    internal class KnowledgeCoachDatabaseMaintanence
    {
        [AppCheck]
        public static void ReindexBins()
        {
            try
            {
                if (KnowledgeCoachStatus.IsKnowledgeCoachInstalled() && !WmRegistryLocalMachine.IsCitrixServer)
                {
                    var daysBetweenReindxing = RegistryHelper.GetIntSafely(@"HKEY_LOCAL_MACHINE\Software\SelvarenEngagement30\WM", "ReIndexFreqKC", 9);
                    var forceRunReindexing = RegistryHelper.GetBoolSafely(@"HKEY_LOCAL_MACHINE\Software\SelvarenEngagement30\WM", "OverrideIndexingQA", false);

                    // The using block disposes the data context obtained from Instance once the
                    // request has been handled.
                    using (Data.ISqlDataContext sqlDataContext = Data.DataContext.Instance)
                    {
                        var reindexKnowledgeCoachBinDatabasesRequest = new ReindexKnowledgeCoachBinDatabasesRequest
                                                                           {
                                                                               DaysBetweenReindexing = daysBetweenReindxing, Force = forceRunReindexing
                                                                           };

                        sqlDataContext.RequestSink.Handle(reindexKnowledgeCoachBinDatabasesRequest);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
