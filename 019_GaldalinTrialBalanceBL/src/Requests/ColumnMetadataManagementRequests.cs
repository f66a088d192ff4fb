/*
 * Field-only request types for managing columns and view columns. Most are addressed by a binder
 * and workpaper guid pair plus the id of the view and/or column they act on. The add and update
 * requests for columns carry the same set of fields. The two validate requests each wrap an add or
 * update request together with a ValidationResult field, so one object carries both the request
 * being checked and its outcome. None of these classes contain logic; their fields are read and
 * written by whatever code handles them.
 */
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
        public class ColumnAddRequest
        {
                public BinderGuid BinderGuid;
                public WorkpaperGuid WorkpaperGuid;
                
                public short Id; // => Column.Id
                /// <summary>
                /// ReferencedId and PriorPeriodNumber are nullable, unlike Id and BalanceTypeId, so
                /// a request may leave them unset.
                /// </summary>
                public short? ReferencedId; // => Column.ReferencedId
                public short BalanceTypeId; // => Column.BalanceTypeId
                public short? PriorPeriodNumber; // => Column.PriorPeriodNumber

                public string Abbreviation;
                public string Description;

                public string Formula;
        }

        public class ColumnUpdateRequest
        {
                public BinderGuid BinderGuid;
                public WorkpaperGuid WorkpaperGuid;

                public short Id; // => Column.Id
                public short? ReferencedId; // => Column.ReferencedId
                public short BalanceTypeId; // => Column.BalanceTypeId
                public short? PriorPeriodNumber; // => Column.PriorPeriodNumber

                public string Abbreviation;
                public string Description;

                public string Formula;
        }

        public  class ColumnDeleteRequest
        {
                public BinderGuid BinderGuid;
                public WorkpaperGuid WorkpaperGuid;

                public short Id;
        }

        /// <summary>
        /// Holds the full update request rather than copying its fields, so the validated values
        /// are the ones that would be applied.
        /// </summary>
        public class ColumnUpdateValidateRequest
        {
                public ColumnUpdateRequest UpdateRequest;
                /// <summary>
                /// A public mutable field next to the wrapped request, so the code that processes
                /// this object can fill it in for the caller to read.
                /// </summary>
                public ValidationResult Result;
        }

        /// <summary>
        /// Besides its identifiers, this carries only Name, so a name is the only view attribute it
        /// can change.
        /// </summary>
        public class TbviewUpdateRequest
        {
                public BinderGuid BinderGuid;
                public WorkpaperGuid WorkpaperGuid;

                public short TbviewIntId;
                public string Name;
    }

        public class VarianceViewColumnAddRequest
        {
                public BinderGuid BinderGuid;
                public WorkpaperGuid WorkpaperGuid;

                /// <summary>
                /// A variance column is added to a single view, picked by TbviewIntId. The formula
                /// update request below has no view id and names the column only.
                /// </summary>
                public short TbviewIntId;
                public short Id; // => Column.Id
                public VarianceType VarianceType;
                public short Sequence;
        }

        public class VarianceViewColumnFormulaUpdateRequest
        {
                public BinderGuid BinderGuid;
                public WorkpaperGuid WorkpaperGuid;

                public short Id; // => Column.Id
                public VarianceType VarianceType;
                public short SumOfBetweenId;
                public short AndId;
        }

        public class ViewColumnAddRequest
        {
                public BinderGuid BinderGuid;
                public WorkpaperGuid WorkpaperGuid;

                public short TbviewIntId;
                public short Id; // => Column.Id
                public short Sequence;
        }

        public class ViewColumnAddValidateRequest
        {
                public ViewColumnAddRequest AddRequest;
                public ValidationResult Result;
        }

        public class ViewColumnDeleteRequest
        {
                public BinderGuid BinderGuid;
                public WorkpaperGuid WorkpaperGuid;

                public short TbviewIntId;
                public short Id; // => Column.Id
        }

        /// <summary>
        /// Besides its identifiers, this carries only Sequence, so the only thing it can change for
        /// a view column is its position.
        /// </summary>
        public class ViewColumnUpdateRequest
        {
                public BinderGuid BinderGuid;
                public short Id;
                public short Sequence;
                public short TbviewIntId;
                public WorkpaperGuid WorkpaperGuid;
        }

        public class WpRefViewColumnShowRequest
        {
                public BinderGuid BinderGuid;
                public WorkpaperGuid WorkpaperGuid;

                public short TbviewIntId;
                public short Id; // => Column.Id
                
                /// <summary>
                /// The show request carries both Left and a Sequence, while the hide request
                /// carries Left but no Sequence.
                /// </summary>
                public bool Left;
                public short Sequence;
        }

        public class WpRefViewColumnHideRequest
        {
                public BinderGuid BinderGuid;
                public WorkpaperGuid WorkpaperGuid;

                public short TbviewIntId;
                public short Id; // => Column.Id

                public bool Left;
        }
}
