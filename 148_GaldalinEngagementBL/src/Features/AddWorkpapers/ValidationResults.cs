/*
 * Collects a list of ValidationResult entries together with a general-failure flag and exception
 * text, and tells whether any of them signals a problem.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.BL.Models;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    public class ValidationResults
    {
        bool _generalFailure;
        string _exceptionText;
        List<ValidationResult> _errors;

        public ValidationResults()
        {
            Errors = new List<ValidationResult>();
        }

        public bool GeneralFailure { get { return _generalFailure; } set { _generalFailure = value; } }
        public string ExceptionText { get { return _exceptionText; } set { _exceptionText = value; } }
        public List<ValidationResult> Errors { get { return _errors; } set { _errors=value; } }

        /// <summary>
        /// True when the flag is set or the list has any entry at all, even an entry with no
        /// messages; a null assigned to Errors makes this throw.
        /// </summary>
        public bool HasErrors { get { return GeneralFailure || Errors.Any(); } }
    }
}
