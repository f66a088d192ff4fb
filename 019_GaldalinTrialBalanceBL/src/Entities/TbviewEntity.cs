/*
 * Represents one trial balance view over a TbviewDataModel, exposing its id, its name and the list
 * of its view columns. The column list comes from the entity queries and is held in a
 * LazyProperty. The add, copy-all-columns and delete request handlers only reset that holder, so
 * the next read of ViewColumns builds the list again. Renaming writes the new name into the data
 * model.
 */
#region -  Using Directives  -
using System.Collections.Generic;
using Autofac;
using Galdalin.Common.ErrorHandling.Attributes;
using Galdalin.Common.ErrorHandling.Enums;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Performance;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
#endregion

namespace Galdalin.TrialBalance.BL.Entities
{
    public class TbviewEntity : ITbviewEntity
    {
       #region Fields

       private readonly TbviewDataModel _dataModel;
      private readonly ITbviewEntityQueries _entityQueries;
      private readonly ITrialBalanceEntity _trialBalance;
      private readonly LazyProperty<List<IViewColumnEntity>> _viewColumns = new LazyProperty<List<IViewColumnEntity>>();

      #endregion Fields

      #region Constructors

      public TbviewEntity(ITrialBalanceEntity trialBalance, TbviewDataModel dataModel, ITbviewEntityQueries entityQueries)
      {
         _trialBalance = trialBalance;
         _dataModel = dataModel;
         _entityQueries = entityQueries;
      }

      #endregion Constructors

      #region ITbviewEntity Members

      public short Id
      {
         get { return _dataModel.TbviewIntId; }
      }

      public string Name
      {
         get { return _dataModel.Name; }
      }

      public IEnumerable<IViewColumnEntity> ViewColumns
      {
         get
         {
            // AllViewColumns is given the owning trial balance and this view's data model, so it
            // can build columns for this view only.
            return _viewColumns.Get(() => _entityQueries.AllViewColumns(_trialBalance, _dataModel), null);
         }
      }


      /// <summary>
      /// The request's contents are not read; resetting the holder is enough to make the next
      /// ViewColumns read include the added column.
      /// </summary>
      public void Handle(ViewColumnAddRequest request)
      {
         _viewColumns.Reset();
      }

      public void Handle(TbviewCopyAllColumnsRequest request)
      {
         // Copying columns in bulk is handled the same way, by discarding the held list.
         _viewColumns.Reset();
      }

      public void Handle(ViewColumnDeleteRequest request)
      {
         _viewColumns.Reset();
      }

      public void Handle(TbviewUpdateRequest request)
      {
         // Only the name is written; the held column list is left untouched.
         _dataModel.Name = request.Name;
      }

      #endregion ITbviewEntity Members
   }
}
