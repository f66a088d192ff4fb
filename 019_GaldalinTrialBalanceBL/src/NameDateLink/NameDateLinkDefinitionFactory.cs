/*
 * Turns formula text into a field definition. A formula of the form name(period) is split into its
 * name and an integer period, and a bare name keeps the default period of -1. Create then tries
 * each field enum family in a fixed order and returns the first that parses the name, so a name
 * found in several families resolves to the earliest. A name that no family accepts yields null
 * and is traced.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.NameDateLink
{
    public static class NameDateLinkDefinitionFactory
    {
        public static INameDateLinkDefinition CreateFromFormula(string formula)
        {
            // Worked example: for "X(2)", i is 1 and j is 3, so the name is "X" and the text
            // between them is "2", giving period 2.
            int i = formula.IndexOf("(");
            if (i != -1)
            {
                int j = formula.IndexOf(")");
                var fieldName = formula.Substring(0, i);
                int period = -1;
                // An empty "()" or a missing ")" (j is -1) makes this length less than 1; the name
                // is then discarded and an empty name is looked up instead.
                if ((j - (i+1)) < 1)
                {
                    return Create(string.Empty, period);
                }
                // If the text between the parentheses is not an integer, TryParse leaves period at
                // 0, not -1.
                int.TryParse(formula.Substring(i + 1, j - (i + 1)), out period);
                return Create(fieldName, period);
            }
            else
            {
                // With no "(" at all, the whole formula is the field name and the period stays -1.
                return Create(formula); 
            }
        }

        public static INameDateLinkDefinition Create(string fieldName, int period=-1)
        {
            INameDateLinkDefinition result;

            result = NameDateLinkDefinition<NameDateLinkField.BinderDate>.TryToCreate(NameDateLinkFieldType.BinderDate, fieldName, period);
            if (result != null) return result;
            result = NameDateLinkDefinition<NameDateLinkField.BinderDatePrior>.TryToCreate(NameDateLinkFieldType.BinderDatePrior, fieldName, period);
            if (result != null) return result;
            result = NameDateLinkDefinition<NameDateLinkField.Special>.TryToCreate(NameDateLinkFieldType.Special, fieldName, period);
            if (result != null) return result;
            result = NameDateLinkDefinition<NameDateLinkField.Workpaper>.TryToCreate(NameDateLinkFieldType.Workpaper, fieldName, period);
            if (result != null) return result;
            result = NameDateLinkDefinition<BinderInfoIndex>.TryToCreate(NameDateLinkFieldType.BinderInfo, fieldName, period);
            if (result != null) return result;
            result = NameDateLinkDefinition<ClientInfoIndex>.TryToCreate(NameDateLinkFieldType.ClientInfo, fieldName, period);
            if (result != null) return result;
            result = NameDateLinkDefinition<FirmInfoIndex>.TryToCreate(NameDateLinkFieldType.FirmInfo, fieldName, period);

            // Only the exact text "SUM(" escapes the trace; null is still returned for it.
            if (result == null && fieldName != "SUM(")
            {
                GaldalinTrace.WriteLineWithContext("*** UNRECOGNIZED FIELD NAME: " + fieldName);
            }
            return result;


        }
    }
}
