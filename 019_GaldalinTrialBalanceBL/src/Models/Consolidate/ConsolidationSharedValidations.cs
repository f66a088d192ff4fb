/*
 * Checks the length of a consolidation abbreviation and collects any error in a ValidationResult.
 * The abbreviation is trimmed first and null counts as length 0. Only an abbreviation longer than
 * 32 characters after trimming adds an error, keyed "Abbreviation", with its text taken from the
 * error handler.
 */
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidationSharedValidations : IConsolidationValidations
    {
        private readonly IErrorHandler _errorHandler;
        
        public ConsolidationSharedValidations(IErrorHandler errorHandler) {
            _errorHandler = errorHandler;
        }
        
        public ValidationResult ValidateAbbreviationCombination(IContext context, BinderGuid binderGuid, AlternateWorkpaperGuid subsidiaryDocId, short? subsidiaryColumnId, string abbreviation) {
            var result = new ValidationResult();
            if (abbreviation != null) {
                abbreviation = abbreviation.Trim();
            }
            if ((abbreviation == null ? 0 : abbreviation.Length) > 32) {
                string message = _errorHandler.GetMessage(MessageId.AbbreviationTooLong, "");
                result.Add("Abbreviation", message);
            }
            return result;
        }
    }
}
