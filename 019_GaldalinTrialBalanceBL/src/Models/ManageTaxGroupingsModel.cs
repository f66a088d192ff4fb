using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.TBTaxLink;
using static Galdalin.TrialBalance.Infrastructure.GlobalEnums;

namespace Galdalin.TrialBalance.BL.Models
{
    public class ManageTaxGroupingsModel : IManageTaxGroupingsModel
    {
        #region Properties

        public ITrialBalanceEntity TrialBalance { get; set; }
        readonly TBQuickLinkUpdate _tbQuickLinkUpdate;

        /// <summary>
        /// List of groupings in the accounts grouping.  Note that the list item will contain the current mapping, so we do not need a collection of mapping objects in the model
        /// </summary>
        public IGroupingListEntity GroupingList { get; set; }

        /// <summary>
        /// Read-only mode state
        /// </summary>
        public bool IsReadOnly { get; set; }
        #endregion

        #region Constructors (1)

        /// <summary>
        /// Default constructor
        /// </summary>
        public ManageTaxGroupingsModel()
        {
            _tbQuickLinkUpdate = new TBQuickLinkUpdate();
        }

        #endregion

        #region Methods (1)

        /// <summary>
        /// Cancel the form if TB is connected to tax but tax is not opened in workpaper
        /// </summary>
        /// <returns></returns>
        public bool CancelIfLinkedTaxIsNotOpened()
        {
            // Quick-update info is loaded for this binder and workpaper before the check, so
            // CheckCriteria always judges the current trial balance. TrialBalance must be set
            // before this call.
            _tbQuickLinkUpdate.LoadQuickUpdateInfo(TrialBalance.BinderGuid, TrialBalance.WorkpaperGuid);
            // Only an explicit Cancel result blocks the caller; every other message result lets
            // the form proceed.
            bool avoidCreate = _tbQuickLinkUpdate.CheckCriteria() == EnumMessageResult.Cancel;
            
            return avoidCreate; 
        }

        #endregion
    }
}
