/*
 * Wraps one view column's data model, finding its trial balance column through a LazyProperty and
 * exposing its sequence. The two workpaper-reference properties find the owning view in Tbviews by
 * the stored TbviewIntId. They then search that view for a view column whose column references
 * this column, has a WorkpaperReference balance type and has the Formula "1" (left) or "2"
 * (right). Updating writes only the new sequence into the data model.
 */
#region -  Using Directives  -
using System.Linq;
using Autofac;
using Galdalin.Common.ErrorHandling.Attributes;
using Galdalin.Common.ErrorHandling.Enums;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Performance;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
#endregion

namespace Galdalin.TrialBalance.BL.Entities
{
    public class ViewColumnEntity : IViewColumnEntity
    {
      #region Fields

      private readonly ViewColumnDataModel _dataModel;
      private readonly IViewColumnEntityQueries _entityQueries;
      private readonly ITrialBalanceEntity _trialBalance;
      private readonly LazyProperty<IColumnEntity> _column = new LazyProperty<IColumnEntity>();

      #endregion Fields

      #region Constructors

      public ViewColumnEntity(ITrialBalanceEntity trialBalance, ViewColumnDataModel dataModel, IViewColumnEntityQueries entityQueries)
      {
         _trialBalance = trialBalance;
         _dataModel = dataModel;
         _entityQueries = entityQueries;
      }

      #endregion Constructors

      #region IViewColumnEntity Members

      public IColumnEntity Column
      {
         get
         {
            // The lookup is handed to the LazyProperty, and nothing in this class resets it; the
            // result is null when no trial balance column has the stored ColumnId.
            return _column.Get(() => _trialBalance.Columns.FirstOrDefault(c => c.Id == _dataModel.ColumnId), null);
         }      
      }

      public short Sequence
      {
         get
         {
            return _dataModel.Sequence;
         }
      }


      public void Handle(ViewColumnUpdateRequest request)
      {
         // Only the sequence is written; the held Column lookup is unaffected.
         _dataModel.Sequence = request.Sequence;
         
      }

      public IViewColumnEntity LeftWpRefViewColumn
      {
         get
         {
            // First throws InvalidOperationException when Tbviews holds no view with this column's
            // TbviewIntId; FirstOrDefault returns null when no view column meets all three
            // conditions.
            return _trialBalance.Tbviews.First(v => v.Id == _dataModel.TbviewIntId).ViewColumns.FirstOrDefault(vc => vc.Column.ReferencedId == Column.Id && vc.Column.BalanceType.Category == BalanceTypeCategory.WorkpaperReference && vc.Column.Formula == "1");
         }
      }

      public IViewColumnEntity RightWpRefViewColumn
      {
         get
         {
            // Same search as LeftWpRefViewColumn, differing only in the Formula value "2".
            return _trialBalance.Tbviews.First(v => v.Id == _dataModel.TbviewIntId).ViewColumns.FirstOrDefault(vc => vc.Column.ReferencedId == Column.Id && vc.Column.BalanceType.Category == BalanceTypeCategory.WorkpaperReference && vc.Column.Formula == "2");
         }
      }

      #endregion IViewColumnEntity Members
   }
}
