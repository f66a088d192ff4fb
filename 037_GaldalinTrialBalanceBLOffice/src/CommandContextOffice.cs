/*
 * Abstract base for command contexts hosted in Office; it passes its arguments to CommandContext
 * with a fixed true flag.
 */
using Galdalin.TrialBalance.BL.Enums;

namespace Galdalin.TrialBalance.BL.Office
{
    public abstract class CommandContextOffice : CommandContext, ICommandContextOffice
    {
        /// <summary>
        /// Not set in this class; derived constructors assign it, as the Word context does from its
        /// application.
        /// </summary>
        protected bool _isOfficeFrenchLanguageId;

        // constructeur
        protected CommandContextOffice(HostProcessType hostProcessType, CommandOrigin commandOrigin, CommandId commandId)
            : base(hostProcessType, commandOrigin, commandId, true) 
        {
        }

        public bool IsOfficeFrenchLanguageID
        {
            get
            {
                return _isOfficeFrenchLanguageId;
            }

        }
    }
}
