/*
 * Turns a subsidiary trial balance into a localized diagnostic saying that subsidiary is not
 * available for consolidation. The constructor sets the type and message once, writes both to the
 * trace, and they are read-only afterwards.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using static Galdalin.TrialBalance.Infrastructure.MessageId;

namespace Galdalin.TrialBalance.BL.Diagnostics
{
    public class ConsolidationDiagnostic : IDiagnostic
    {
        string _type;
        string _description;

        /// <summary>
        /// Initialize a new instance of the <see cref="ConsolidationDiagnostic"/> class.
        /// </summary>
        public ConsolidationDiagnostic(ITrialBalanceEntity subsidiaryTrialBalance)
        {
            // A null or empty Index leaves only the name, so index "120" with name "Retail" gives
            // "120 - Retail", while no index gives "Retail".
            string subsidiaryNumberAndName = string.IsNullOrEmpty(subsidiaryTrialBalance.Index) ? subsidiaryTrialBalance.Name : $"{subsidiaryTrialBalance.Index} - {subsidiaryTrialBalance.Name}";

            Type = Localizer.GetMessage(ConsolidationDiagnosticError);
            Description = string.Format(Localizer.GetMessage(SubsidiaryIsNotAvailableForConsolidation), subsidiaryNumberAndName);

            GaldalinTrace.WriteLine($"{Type}: {Description}");
        }


        public string Type
        {
            get { return _type; }
            private set { _type = value; }
        }
        public string Description
        {
            get { return _description; }
            private set { _description = value; }
        }
    }

}
