/*
 * Gathers the outcome of adding workpapers to a binder: the infos of added workpapers, validation
 * results, an authorization flag, a binder-lock failure flag and a general failure with its
 * message. Callers feed data in through the Add and Apply overloads, and SetFailedBinderLock marks
 * a lock failure. Apply(AuthorizationResult) overwrites the authorization and failure fields,
 * while the other Apply overloads only mark a general failure. ToString() and ToString("F") render
 * a text report, and other format strings fall back to the type name. Reset empties both lists and
 * clears IsAuthorized and FailedBinderLock, but leaves GeneralFailure and ExceptionMessage as they
 * were.
 */
using Galdalin.Engagement.BL.Features.Authorization;
using Galdalin.Engagement.BL.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    public class WorkpapersAddedToBinderResult : IFormattable
    {
        /// <summary>
        /// A new result starts authorized with empty lists, so it counts as allowed until
        /// Apply(AuthorizationResult) says otherwise.
        /// </summary>
        public WorkpapersAddedToBinderResult()
        {
            WorkpaperInfos = new List<WorkpapersAddedInfo>();
            ValidationResults = new List<ValidationResult>();
            IsAuthorized = true;
        }

        /// <summary>
        /// Copies the given list into a new one, so later changes to the caller's list do not show
        /// here; a null argument makes the List constructor throw ArgumentNullException.
        /// </summary>
        public WorkpapersAddedToBinderResult(List<WorkpapersAddedInfo> addFiles)
        {
            WorkpaperInfos = new List<WorkpapersAddedInfo>(addFiles);
            ValidationResults = new List<ValidationResult>();
            IsAuthorized = true;
        }

        public List<WorkpapersAddedInfo> WorkpaperInfos { get; private set; }

        public List<ValidationResult> ValidationResults { get; private set; }
        /// <summary>
        /// True once any ValidationResult has been added, whatever its IsValid is;
        /// AnyValidationFailures counts only the invalid ones.
        /// </summary>
        public bool HasValidationErrors => ValidationResults.Any();

        public bool IsAuthorized { get; private set; }

        public bool FailedBinderLock { get; private set; }

        public bool GeneralFailure { get; private set; }

        public string ExceptionMessage { get; private set; }

        /// <summary>
        /// Only "F", in any letter case, gives the report; null, blank or any other format gives
        /// base.ToString(), the type's full name, and formatProvider is ignored.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrWhiteSpace(format)) return base.ToString();

            if (format.Equals("F", StringComparison.OrdinalIgnoreCase)) return GetDiagnosticText();

            return base.ToString();
        }

        public string ToString(string format)
        {
            return ToString(format, null);
        }

        public void SetFailedBinderLock() => FailedBinderLock = true;

        public void Add(WorkpapersAddedInfo info)
        {
            if (info == null) return;

            WorkpaperInfos.Add(info);
        }

        /// <summary>
        /// Null or empty lists are ignored, but null entries inside a list are kept, and the report
        /// skips them.
        /// </summary>
        public void Add(List<WorkpapersAddedInfo> infos)
        {
            if (infos == null) return;

            if (!infos.Any()) return;

            WorkpaperInfos.AddRange(infos);
        }

        public void Add(ValidationResult result)
        {
            if (result == null) return;

            ValidationResults.Add(result);
        }

        /// <summary>
        /// A general failure is recorded even when the batch has no errors, and each failing batch
        /// overwrites ExceptionMessage with its own text.
        /// </summary>
        public void Add(ValidationResults results)
        {
            if (results == null) return;

            if (results.GeneralFailure)
            {
                GeneralFailure = true;
                ExceptionMessage = results.ExceptionText;
            }
            
            if (!results.Errors.Any()) return;

            ValidationResults.AddRange(results.Errors);
        }

        /// <summary>
        /// Unlike ToString with a blank format, the parameterless override always returns the full
        /// report.
        /// </summary>
        public override string ToString()
        {
            return GetDiagnosticText();
        }

        /// <summary>
        /// Builds the report as the header, the Allowed flag, the text of each non-null validation
        /// result, each non-null info prefixed with "Info: ", and a closing blank line.
        /// </summary>
        private string GetDiagnosticText()
        {
            StringBuilder sb = new StringBuilder(5000);

            sb.AppendLine("Workpapers Added To Binder Results");
            sb.AppendLine("----------------------------------");
            sb.AppendLine("Allowed: " + IsAuthorized);

            sb.AppendLine("Validation Result: ");
            foreach (ValidationResult item in ValidationResults)
            {
                if (item == null) continue;
                sb.AppendLine(item.ToString());
            }
            sb.AppendLine("Workpapers Added Infos: ");
            foreach (WorkpapersAddedInfo info in WorkpaperInfos)
            {
                if (info == null) continue;
                sb.AppendLine("Info: " + info);
            }

            sb.AppendLine();

            string detail = sb.ToString();

            sb.Clear();
            sb.Length = 0;

            return detail;
        }

        /// <summary>
        /// After Reset, IsAuthorized is false, unlike a newly built instance, so an authorization
        /// has to be applied again before the result reads as allowed.
        /// </summary>
        public void Reset()
        {
            if (WorkpaperInfos == null)
            {
                WorkpaperInfos = new List<WorkpapersAddedInfo>();
            }

            WorkpaperInfos.Clear();

            if (ValidationResults == null)
            {
                ValidationResults = new List<ValidationResult>();
            }

            ValidationResults.Clear();

            IsAuthorized = false;
            FailedBinderLock = false;
        }

        public bool AnyValidationFailures()
        {
            return ValidationResults.Any(vr => !vr.IsValid);
        }

        /// <summary>
        /// Overwrites all three fields, so a successful authorization also clears any earlier
        /// GeneralFailure and its message.
        /// </summary>
        public void Apply(AuthorizationResult authorizationResult)
        {
            IsAuthorized = authorizationResult.IsAuthorized;
            GeneralFailure = authorizationResult.GeneralFailure;
            ExceptionMessage = authorizationResult.ExceptionText;
        }

        /// <summary>
        /// Marks a general failure whatever the results hold, taking only their ExceptionText.
        /// </summary>
        public void Apply(SetupEntitiesResults results)
        {
            GeneralFailure = true;
            ExceptionMessage = results.ExceptionText;
        }

        public void Apply(Exception exception)
        {
            GeneralFailure = true;
            ExceptionMessage = exception.Message;
        }
    }
}
