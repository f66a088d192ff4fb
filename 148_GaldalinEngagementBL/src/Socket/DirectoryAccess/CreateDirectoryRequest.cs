/*
 * Carries the parameters of a create-directory operation (machine name and directory path)
 * together with a results object that the executing command fills in. Both the request and its
 * nested results class implement IFormattable with one recognised format, "F" in any case, which
 * yields a multi-line diagnostic block. Any other format, or a blank one, falls back to the
 * default object text.
 */
using System;
using System.Text;

namespace Galdalin.Engagement.BL.Socket.DirectoryAccess
{
    public class CreateDirectoryRequest : IFormattable
    {
        #region Nested Class
        /// <summary>
        /// Holds the outcome written by the command. The constructor creates FileActionResult so
        /// the command can call SetSuccess or Fail on it without a null check.
        /// </summary>
        public class RequestResults : IFormattable
        {
            #region Constructors
            public RequestResults()
            {
                FileActionResult = new FileActionResult();
            }
            #endregion Constructors

            #region Properties
            public bool Created { get; set; }

            public FileActionResult FileActionResult { get; set; }
            #endregion Properties

            #region IFormattable members
            public string ToString(string format, IFormatProvider formatProvider)
            {
                // A null, empty or whitespace format returns the default text; the format provider
                // is never consulted.
                if (string.IsNullOrWhiteSpace(format))
                {
                    return base.ToString();
                }

                if (format.Equals("F", StringComparison.OrdinalIgnoreCase))
                {
                    return this.GetDiagnosticText();
                }

                return base.ToString();
            }

            public string GetDiagnosticText()
            {
                StringBuilder sb = new StringBuilder(5000);
                sb.AppendLine("Created Directory Request Results");
                sb.AppendLine("---------------------------");
                sb.AppendLine("Created: " + this.Created.ToString());
                // The null-conditional covers FileActionResult having been set to null through its
                // public setter; in that case nothing is appended after the label.
                sb.AppendLine("Socket Results: " + FileActionResult?.ToString());
                sb.AppendLine();
                string message = sb.ToString();
                sb.Clear();
                sb.Length = 0;
                return message;
            }

            public string ToString(string format)
            {
                return ToString(format, null);
            }
            #endregion IFormattable members
        }
        #endregion Nested Class

        #region Constructors
        public CreateDirectoryRequest()
        {
            Results = new RequestResults();
        }
        #endregion Constructors

        #region Properties

        public string MachineName { get; set; }

        public string DirectoryPath { get; set; }

        public RequestResults Results { get; set; }

        #endregion Properties

        #region IFormattable Members
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrWhiteSpace(format))
            {
                return base.ToString();
            }

            if (format.Equals("F", StringComparison.OrdinalIgnoreCase))
            {
                return this.GetDiagnosticText();
            }

            return base.ToString();
        }

        public string GetDiagnosticText()
        {
            StringBuilder sb = new StringBuilder(5000);
            sb.AppendLine("Create Directory Request");
            sb.AppendLine("-------------------");
            sb.AppendLine("Machine Name: " + this.MachineName);
            sb.AppendLine("Directory Path: " + this.DirectoryPath);
            // Results are rendered with the parameterless ToString rather than the "F" format, and
            // null Results append nothing after the label.
            sb.AppendLine("Results: " + Results?.ToString());
            sb.AppendLine();
            string message = sb.ToString();
            sb.Clear();
            sb.Length = 0;
            return message;
        }

        /// <summary>
        /// Shorthand that passes a null provider, which the two-argument overload ignores.
        /// </summary>
        public string ToString(string format)
        {
            return ToString(format, null);
        }
        #endregion
    }
}
