/*
 * Builds view models for the binder's dynalinked trial balances, creates break requests for them,
 * and answers dynalink questions through the binder and a COM object. The command-context
 * constructor creates that COM object and logs in at once, keeping it in Gfx.
 * HasDesktopUpdatesEntries later calls Gfx, so it needs an instance made by that constructor or a
 * prior IsGfxLoggedin call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using static Galdalin.TrialBalance.BL.Enums.ImageNames;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.DAL.DataAccess;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Constants.ApplicationInterfaces;
using Galdalin.TrialBalance.Infrastructure.Helpers;

namespace Galdalin.TrialBalance.BL.Models.QuickLinkActivate
{
    public class QuickLinkActivateUpdatesModel : IQuickLinkActivateUpdatesModel
    {
        private const string LoginString = "{00000000-0000-0000-0000-000000000000}";
        private readonly ICommandContext _commandContext;

        public bool GfxLogin { get; set; }

        private dynamic Gfx { get; set; }

        /// <summary>
        /// Leaves the command context and Gfx unset, so members that read the binder or call Gfx
        /// cannot be used on an instance made this way.
        /// </summary>
        public QuickLinkActivateUpdatesModel()
        {
        }

        public QuickLinkActivateUpdatesModel(ICommandContext commandContext)
        {
            _commandContext = commandContext;
            GfxLogin = IsGfxLoggedin();
        }

        public string BinderGuid
        {
            get { return _commandContext.BinderGuid; }
        }

        /// <summary>
        /// Only trial balances that have dynalink status and are not read-only get a view model,
        /// each carrying the binder GUID and the trial balance's identity fields.
        /// </summary>
        public List<QuickLinkActivateUpdatesViewModel> LoadTrialBalanceQuickLinkData()
        {
            var lstTrialBalances = new List<QuickLinkActivateUpdatesViewModel>();

            var imageNames = Enum.GetNames(typeof(TbImageIcons));
            foreach (var tb in GetDynalinkList())
            {
                if (tb.DynaLinkStatus && !tb.IsReadOnly)
                {
                    QuickLinkActivateUpdatesViewModel viewModel =
                        new QuickLinkActivateUpdatesViewModel(tb)
                        {
                            BinderGuid = BinderGuid,
                            TrialBalanceGuid = tb.WorkpaperGuid,
                            TrialBalanceType = tb.TrialBalanceType,
                            TrialBalanceIndex = tb.Index,
                            TrialBalanceName = tb.Name
                        };

                    // Image names are picked by position from the TbImageIcons names, which
                    // Enum.GetNames returns in value order. For a trial balance type of 1, the
                    // enabled image is the second name lowercased plus ".gif", and the disabled
                    // image is the name four positions later, the sixth.
                    viewModel.EnabledImageName = imageNames[(int)viewModel.TrialBalanceType].ToLower() + ".gif";
                    viewModel.DisabledImageName = imageNames[(int)viewModel.TrialBalanceType + 4].ToLower() + ".gif";

                    lstTrialBalances.Add(viewModel);
                }
            }
            return lstTrialBalances;
        }

        /// <summary>
        /// Converts every workpaper in the binder to a trial balance entity and keeps only those
        /// whose dynalink status is set.
        /// </summary>
        private List<ITrialBalanceEntity> GetDynalinkList()
        {
            return _commandContext.Binder
                                   .GetTrialBalanceWorkpapers()
                                   .Select(tb => tb.GetAsTrialBalance())
                                   .ToList()
                                   .FindAll(tb => tb.DynaLinkStatus);
        }

        public QuikLinkDynaLinkBreakRequest CreateActionRequest(QuickLinkActivateUpdatesViewModel viewModel)
        {
            QuikLinkDynaLinkBreakRequest request = new QuikLinkDynaLinkBreakRequest()
            {
                BinderGuid = BinderGuid,
                WorkpaperGuid = viewModel.TrialBalanceGuid
            };
            return request;
        }

        /// <summary>
        /// Creates the COM object from its ProgID and keeps it in Gfx for later calls, then returns
        /// the result of logging in with the fixed login string.
        /// </summary>
        public bool IsGfxLoggedin()
        {
            Gfx = Activator.CreateInstance(ProgIdHelper.GetTypeFromProgID("Galdalin.Engagement.ComServer32.SupportGFXDynalink"));
            return Gfx.Login(LoginString);
        }

        public bool IsGfxDynalinked(string binderGuid, string trialBalanceGuid)
        {
            var tb = _commandContext.Binder.GetTrialBalance(trialBalanceGuid);
            // Returns false when the trial balance is missing, has no tax software interface, or
            // is not dynalinked; otherwise returns the interface's IsGlobalfx flag.
            return tb != null && tb.TaxSoftwareInterface != null && tb.TaxSoftwareInterface.IsDynaLinked ? tb.TaxSoftwareInterface.IsGlobalfx : false;
        }

        public bool IsAccessDynalinked(string binderGuid, string trialBalanceGuid)
        {
            var tb = _commandContext.Binder.GetTrialBalance(trialBalanceGuid);
            // Same checks as IsGfxDynalinked, but the result is the interface's IsAccess flag.
            return tb != null && tb.TaxSoftwareInterface != null && tb.TaxSoftwareInterface.IsDynaLinked ? tb.TaxSoftwareInterface.IsAccess : false;
        }

        public bool HasDesktopUpdatesEntries(string binderGuid, string trialBalanceGuid)
        {
            return Gfx.HasDesktopUpdatesEntries(binderGuid, trialBalanceGuid);
        }
    }
}
