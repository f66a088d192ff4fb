/*
 * Answers licensing questions for the current principal. Each method ORs several product checks,
 * so one matching product is enough. The Is*Licensed methods ask whether the user holds a license,
 * and the IsAccountLicensed* methods ask whether the account holds one. Integrated portal needs
 * documents plus a portal product. Stand-alone portal needs a portal product and no document
 * product, and module loading uses that check to decide whether the portal user options are added
 * at all.
 */
using System;
using Melrilix.ProSystemFx.Security;
using Melrilix.ProSystemFx.Security.Authorization.License;

namespace Melrilix.Portal.UI.UserOptions.Common
{
    /// <summary>
    /// Helper class to verify security
    /// </summary>
    public class SecurityHelper
    {
        /// <summary>
        /// True if the user holds the standard, complete or trial document product; || stops at the
        /// first match, so later products are not queried.
        /// </summary>
        public static bool IsDocumentLicensed()
        {
            return GaldalinUserAccessor.CurrentUser.GaldalinPrincipal.IsUserLicensed(WorkProduct.GaldalinDocumentStandard) ||
                    GaldalinUserAccessor.CurrentUser.GaldalinPrincipal.IsUserLicensed(WorkProduct.GaldalinDocumentComplete) ||
                    GaldalinUserAccessor.CurrentUser.GaldalinPrincipal.IsUserLicensed(WorkProduct.GaldalinDocumentTrialMode);
        }

        /// <summary>
        /// The Obsolete attribute has its error flag set to true, so any call to this method fails
        /// to compile; callers must use IsAccountLicensedForIntegratedPortal.
        /// </summary>
        [Obsolete("Use IsAccountLicensedForIntegratedPortal()", true)]
        public static bool IsIntegratedPortalLicensed()
        {
            //Always call documents method first
            //If documents NOT licensed, no need to check and return false
            return IsDocumentLicensed() &&
                (GaldalinUserAccessor.CurrentUser.GaldalinPrincipal.IsUserLicensed(WorkProduct.GaldalinPortalPortal) ||
                GaldalinUserAccessor.CurrentUser.GaldalinPrincipal.IsUserLicensed(WorkProduct.GaldalinPortalCoreSuite));
        }
       
        /// <summary>
        /// True if the user holds either the workstream project or the workstream suite product.
        /// </summary>
        public static bool IsWorkstreamProjectLicensed()
        {
            return GaldalinUserAccessor.CurrentUser.GaldalinPrincipal.IsUserLicensed(WorkProduct.GaldalinWorkstreamProject) ||
                    GaldalinUserAccessor.CurrentUser.GaldalinPrincipal.IsUserLicensed(WorkProduct.GaldalinWorkstreamSuite);
        }

        /// <summary>
        /// Same three document products as IsDocumentLicensed, but checked at account level instead
        /// of user level.
        /// </summary>
        public static bool IsAccountLicensedForDocument()
        {
            return GaldalinUserAccessor.CurrentUser.GaldalinPrincipal.IsAccountLicensed(WorkProduct.GaldalinDocumentStandard) ||
                    GaldalinUserAccessor.CurrentUser.GaldalinPrincipal.IsAccountLicensed(WorkProduct.GaldalinDocumentComplete) ||
                    GaldalinUserAccessor.CurrentUser.GaldalinPrincipal.IsAccountLicensed(WorkProduct.GaldalinDocumentTrialMode);
        }

        /// <summary>
        /// Both parts are required: without an account document license, &amp;&amp; short-circuits
        /// and the portal products are never queried.
        /// </summary>
        public static bool IsAccountLicensedForIntegratedPortal()
        {
            //Always call documents method first
            //If documents NOT licensed, no need to check and return false
            return IsAccountLicensedForDocument() &&
                (GaldalinUserAccessor.CurrentUser.GaldalinPrincipal.IsAccountLicensed(WorkProduct.GaldalinPortalPortal) ||
                GaldalinUserAccessor.CurrentUser.GaldalinPrincipal.IsAccountLicensed(WorkProduct.GaldalinPortalCoreSuite));

        }

        /// <summary>
        /// This is the inverse of the integrated case: any document license returns false before
        /// portal products are checked. For example, an account with CoreSuite and no document
        /// product returns true, while the same account plus DocumentTrialMode returns false.
        /// </summary>
        public static bool IsAccountLicensedForStandAlonePortal()
        {
            if (IsAccountLicensedForDocument())
            {
                return false;
            }
            else
            {
                return GaldalinUserAccessor.CurrentUser.GaldalinPrincipal.IsAccountLicensed(WorkProduct.GaldalinPortalPortal) ||
                (GaldalinUserAccessor.CurrentUser.GaldalinPrincipal.IsAccountLicensed(WorkProduct.GaldalinPortalCoreSuite));
            }
        }

        public static bool IsAccountLicensedForWorkstream()
        {
            return GaldalinUserAccessor.CurrentUser.GaldalinPrincipal.IsAccountLicensed(WorkProduct.GaldalinWorkstreamProject) ||
                    GaldalinUserAccessor.CurrentUser.GaldalinPrincipal.IsAccountLicensed(WorkProduct.GaldalinWorkstreamSuite);
        }
    }
}
