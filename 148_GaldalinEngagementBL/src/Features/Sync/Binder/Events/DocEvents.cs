/*
 * Handles added and updated document rows during sync. RowAdded records a DocResultInfo in the
 * shared Parameters.DocResults list and asks one bin data access layer to back up the document.
 * RowUpdated backs up again only when a result recorded earlier for the same workpaper guid needs
 * a transfer, so it depends on RowAdded having run first on the same Parameters. Both set bit 128
 * of dbflag on the chosen row.
 */
namespace Galdalin.Engagement.BL.Features.Sync.Binder.Events
{
   using System;
   using System.Data;
   using System.Linq;

   using Galdalin.CommonLibrary.Infrastructure.Sync;
   using Galdalin.Engagement.BL.Entities.Enums;
   using Galdalin.Engagement.BL.Entities.Helpers;
   using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
   using Galdalin.Engagement.BL.Features.Sync.Events;
   using Galdalin.Engagement.Data.SqlServer;
   using Galdalin.Engagement.Infrastructure;
   using Galdalin.Engagement.Infrastructure.Guids;

   internal class DocEvents : BaseEvents
   {
      private readonly IWmBinDataAccessLayer _localBinDataAccessLayer;
      private readonly IWmBinDataAccessLayer _remoteBinDataAccessLayer;
      private readonly Parameters _parameters;

      public DocEvents(IWmBinDataAccessLayer localBinDataAccessLayer, IWmBinDataAccessLayer remoteBinDataAccessLayer, Parameters parameters)
      {
         try
         {
            _localBinDataAccessLayer = localBinDataAccessLayer;
            _remoteBinDataAccessLayer = remoteBinDataAccessLayer;
            _parameters = parameters;
         }
         catch (Exception)
         {
            throw;
         }
      }

      public override void RowAdded(object sender, RowChangeEventArgs e)
      {
         try
         {
            // The two picks are opposite: with e.Source true, rowDestination is RowSource and
            // rowSource is RowDestination; with it false, the reverse.
            var rowDestination = !e.Source ? e.RowDestination : e.RowSource;
            var rowSource = e.Source ? e.RowDestination : e.RowSource;

            var fileRoomGuid = (FileRoomGuid)(Guid)rowSource["lfrguid"];
            var binderGuid = (BinderGuid)(Guid)rowSource["bid"];
            var workpaperGuid = (WorkpaperGuid)(Guid)rowSource["did"];
            // Unboxing requires docType to hold a boxed short; an int or DBNull value throws
            // InvalidCastException.
            var workpaperType = (WorkpaperType)(short)rowSource["docType"];

            // Manual and PlaceHolder documents need no file, and every other type does; trial
            // balance and KnowledgeCoach documents also need the other transfer.
            var needFile = workpaperType != WorkpaperType.Manual && workpaperType != WorkpaperType.PlaceHolder;
            var needOther = WorkpaperTypeHelper.IsTrialBalance(workpaperType) || workpaperType == WorkpaperType.KnowledgeCoach;

            var docResult = new DocResultInfo(rowDestination, null, e.Source ? 1 : -1, needFile, needOther);
            _parameters.DocResults.Add(docResult);

            if (needFile || needOther)
            {
               // e.Source true picks the remote layer and false the local one.
               var binDataAccessLayer = e.Source ? _remoteBinDataAccessLayer : _localBinDataAccessLayer;
               binDataAccessLayer.BackupDoc(fileRoomGuid, binderGuid, workpaperGuid);
            }

            var dbflag = (int)rowSource["dbflag"];
            // OR keeps existing bits and only adds 128: a dbflag of 5 becomes 133, and 133 stays
            // 133.
            rowSource["dbflag"] = dbflag | 128;
         }
         catch (Exception)
         {
            throw;
         }
      }

      public override void BeforeRowUpdated(object sender, RowChangeEventArgs e)
      {
      }

      public override void RowUpdated(object sender, RowChangeEventArgs e)
      {
         try
         {
            var rowSource = e.Source ? e.RowDestination : e.RowSource;
            var fileRoomGuid = (FileRoomGuid)(Guid)rowSource["lfrguid"];
            var binderGuid = (BinderGuid)(Guid)rowSource["bid"];
            var workpaperGuid = (WorkpaperGuid)(Guid)rowSource["did"];

            // Where is lazy and is evaluated by Any below; with no matching results Any is false
            // and no backup is made.
            var docResults = _parameters.DocResults.Where(d => d.WorkpaperGuid == workpaperGuid);
            if (docResults.Any(d => d.FileTransferNeeded || d.OtherTransferNeeded))
            {
               var binDataAccessLayer = e.Source ? _remoteBinDataAccessLayer : _localBinDataAccessLayer;
               binDataAccessLayer.BackupDoc(fileRoomGuid, binderGuid, workpaperGuid);
            }

            var dbflag = (int)rowSource["dbflag"];
            rowSource["dbflag"] = dbflag | 128;
         }
         catch (Exception)
         {
            throw;
         }
      }
   }
}
