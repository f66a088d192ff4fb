/*
 * Holds the machine name and file path for a file deletion, and the outcome of that deletion, and
 * renders both as text. The constructor creates a RequestResults, whose own constructor creates a
 * FileActionResult, so callers can set outcome fields without null checks unless they replace
 * these objects. The request and its results both give a multi-line diagnostic block when
 * formatted with "F" in any case. Any other format, or none, gives the parameterless ToString.
 */
namespace Galdalin.Engagement.BL.Socket.FileAccess
{
    using System;
    using System.Text;

    public class DeleteFileRequest : IFormattable
    {
        private string machineName;
        private string filePath;
        private RequestResults results;

        public DeleteFileRequest()
        {
            // Results exists from the start; if a caller later sets it to null, the diagnostic
            // text shows nothing after the Results label instead of throwing.
            this.Results = new RequestResults();
        }

        public string MachineName
        {
            get => this.machineName;
            set => this.machineName = value;
        }

        public string FilePath
        {
            get => this.filePath;
            set => this.filePath = value;
        }

        public RequestResults Results
        {
            get => this.results;
            set => this.results = value;
        }

        /// <summary>
        /// Convert the request to text.
        /// </summary>
        /// <param name="format">Format, such as F for formatted text.</param>
        /// <param name="formatProvider">Format provider.</param>
        /// <returns>Formatted output.</returns>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // A null, empty or whitespace format falls back to the parameterless ToString, and
            // formatProvider is never used.
            if (string.IsNullOrWhiteSpace(format)) return this.ToString();

            // The match ignores case, so "f" and "F" both return the diagnostic block, while any
            // other format such as "G" falls through to the line below.
            if (format.Equals("F", StringComparison.OrdinalIgnoreCase)) return this.GetDiagnosticText();

            return this.ToString();
        }

        public string GetDiagnosticText()
        {
            var builder = new StringBuilder(5000);

            builder.AppendLine("Delete File Request");
            builder.AppendLine("-------------------");
            builder.AppendLine("Machine Name: " + this.MachineName);
            builder.AppendLine("FilePath: " + this.FilePath);
            // When Results is null, ?. yields null and concatenation treats it as empty. Results
            // is passed through its parameterless ToString, not the "F" format, so its Deleted
            // flag is not expanded here.
            builder.AppendLine("Results: " + this.Results?.ToString());
            builder.AppendLine();

            var output = builder.ToString();

            builder.Clear();
            builder.Length = 0;

            return output;
        }

        public string ToString(string format)
        {
            return this.ToString(format, null);
        }

        /// <summary>
        /// Outcome of the delete: the Deleted flag plus the FileActionResult of the file action,
        /// formatted the same way as the outer request.
        /// </summary>
        public class RequestResults : IFormattable
        {
            private bool deleted;

            private FileActionResult fileActionResult;

            public RequestResults()
            {
                this.FileActionResult = new FileActionResult();
            }

            public bool Deleted
            {
                get => this.deleted;
                set => this.deleted = value;
            }

            public FileActionResult FileActionResult
            {
                get => this.fileActionResult;
                set => this.fileActionResult = value;
            }

            /// <summary>
            /// Convert the results to text.
            /// </summary>
            /// <param name="format">Format, such as F for formatted text.</param>
            /// <param name="formatProvider">Format provider.</param>
            /// <returns>Formatted output.</returns>
            public string ToString(string format, IFormatProvider formatProvider)
            {
                if (string.IsNullOrWhiteSpace(format)) return this.ToString();

                if (format.Equals("F", StringComparison.OrdinalIgnoreCase)) return this.GetDiagnosticText();

                return this.ToString();
            }

            public string GetDiagnosticText()
            {
                var builder = new StringBuilder(5000);

                builder.AppendLine("Delete File Request Results");
                builder.AppendLine("---------------------------");
                builder.AppendLine("Deleted: " + this.Deleted);
                // Despite the Socket Results label, this prints FileActionResult; a null value
                // leaves the label with nothing after it.
                builder.AppendLine(
                    "Socket Results: " + this.FileActionResult?.ToString());
                builder.AppendLine();

                var output = builder.ToString();

                builder.Clear();
                builder.Length = 0;

                return output;
            }

            public string ToString(string format)
            {
                return this.ToString(format, null);
            }
        }
    }
}
