/*
 * Carries the binder and consolidated document identifiers that the default-view handler uses to
 * load the trial balance it works on; nothing here checks them, so they are only as valid as the
 * caller sets them.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    using Infrastructure;

    public class ConsolidatedDefaultViewProcessRequest
    {
        #region Private Fields

        private BinderGuid _binderGuid;
        private AlternateWorkpaperGuid _consolidatedDocId;

        #endregion

        #region Public Properties
        public BinderGuid BinderGuid
        {
            get { return _binderGuid; }
            set { _binderGuid = value; }
        }

        public AlternateWorkpaperGuid ConsolidatedDocId
        {
            get { return _consolidatedDocId; }
            set { _consolidatedDocId = value; }
        }

        #endregion
    }
}
