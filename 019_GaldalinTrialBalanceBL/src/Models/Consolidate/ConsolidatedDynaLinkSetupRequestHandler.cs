using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    /// <summary>
    /// gets information about the trial balance's level of linking so the UI
    /// knows whether a confirmation message is needed
    /// </summary>
    public class ConsolidatedDynaLinkSetupRequestHandler : IRequestHandler
    {
        // required to access the various workpaperentities and requestsink
        private readonly IContext _context;

        private readonly ITBQuickLinkUpdate _tbQuickLinkUpdate;
        private readonly ILocalizer _localizer;

        /// <summary>
        /// The quick link service must be loaded for this trial balance before either eligibility
        /// check is called.
        /// </summary>
        public ConsolidatedDynaLinkSetupRequestHandler
        (
            IContext context,
            ITBQuickLinkUpdate tbQuickLinkUpdate,
            ILocalizer localizer
        )
        {
            _context = context;
            _tbQuickLinkUpdate = tbQuickLinkUpdate;
            _localizer = localizer;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedDynaLinkSetupRequest);
        }

        /*
        ** Here we need to check whether trial balance is dynalink or can be i.e. eligible for dynalinking
        ** if it is Canada client then there may no current value for the trial balance but if it is US, then
        ** user need to make sure there is no grandfathered prior period.   
        */
        public RequestResult Handle(ConsolidatedDynaLinkSetupRequest request)
        {
            // Continuing is allowed by default and only a "No" result from the check for the
            // locale turns it off.
            request.Results.AggreeableToContinue = true;

            request.Results.IsCanada = _localizer.IsCanada;

            // get trial balance entity
            var consolidatedTrialBalance = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId);

            // The linked status is reported as it stands, whatever the eligibility check finds.
            request.Results.IsDynalink = consolidatedTrialBalance.DynaLinkStatus;

            // load quick link object to get client detail
            _tbQuickLinkUpdate.LoadQuickUpdateInfo(request.BinderGuid, consolidatedTrialBalance.WorkpaperGuid);

            // check if its canada then check the current accounts with current value
            // if it is US ... then there should be no grandfathered prior period
            if (_localizer.IsCanada)
            {
                // For Canada only the consolidate dynalink check decides the outcome, and any
                // result other than MsgNo leaves continuing allowed.
                if (_tbQuickLinkUpdate.CheckDynalink(TBQuickLinkUpdate.EnumDynaCheckType.con_CheckConSolidate) == TBQuickLinkUpdate.EnumDynaCheckResult.con_DynaCheckMsgNo)
                {
                    request.Results.AggreeableToContinue = false;
                }
            }
            else
            {
                // For other locales the general criteria check decides the outcome, and only
                // EnumMessage_No blocks it.
                if (_tbQuickLinkUpdate.CheckCriteria() == GlobalEnums.EnumMessageResult.EnumMessage_No)
                {
                    request.Results.AggreeableToContinue = false;
                }
            }

            return RequestResult.Success;
        }
    }
}
