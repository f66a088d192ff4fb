/*
 * Carries the machine name and file path for a file-existence check, along with a results object
 * that FileExistsCommand fills with Exists and a FileActionResult. The constructors create Results
 * and its FileActionResult up front. Formatting either object with "F" in any case yields a
 * multi-line diagnostic block, and any other or blank format yields the parameterless ToString.
 */
namespace Galdalin.Engagement.BL.Socket.FileAccess
{
    using System;
    using System.Text;

    public class FileExistsRequest : IFormattable
    {
        private string machineName;
        private string filePath;
        private RequestResults results;

        public FileExistsRequest()
        {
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

        public string ToString(string format)
        {
            return this.ToString(format, null);
        }

        /// <summary>
        /// Convert the request to text.
        /// </summary>
        /// <param name="format">Format, such as F for formatted text.</param>
        /// <param name="formatProvider">Format provider.</param>
        /// <returns>Formatted output.</returns>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // formatProvider is ignored, and this guard keeps a null format from reaching the
            // Equals call below, which would throw on null.
            if (string.IsNullOrWhiteSpace(format)) return this.ToString();

            // For format "f" the ordinal ignore-case match succeeds and GetDiagnosticText is
            // returned; for "G" control falls through to the parameterless ToString.
            if (format.Equals("F", StringComparison.OrdinalIgnoreCase)) return this.GetDiagnosticText();

            return this.ToString();
        }

        public string GetDiagnosticText()
        {
            var builder = new StringBuilder(5000);

            builder.AppendLine("File Exists Request");
            builder.AppendLine("-------------------");
            builder.AppendLine("Machine Name: " + this.MachineName);
            builder.AppendLine("File Path: " + this.FilePath);
            // A null Results adds nothing after the colon, because ?. yields null.
            builder.AppendLine("Results:" + this.Results?.ToString());
            builder.AppendLine();

            var output = builder.ToString();

            builder.Clear();
            builder.Length = 0;

            return output;
        }

        /// <summary>
        /// Filled in by FileExistsCommand.Execute, which sets both Exists and SocketActionResult on
        /// success and on failure.
        /// </summary>
        public class RequestResults : IFormattable
        {
            private bool exists;

            /// <summary>
            /// Typed FileActionResult; the command calls SetSuccess or Fail(ex) on it.
            /// </summary>
            private FileActionResult socketActionResult;

            public RequestResults()
            {
                this.SocketActionResult = new FileActionResult();
            }

            public bool Exists
            {
                get => this.exists;
                set => this.exists = value;
            }

            public FileActionResult SocketActionResult
            {
                get => this.socketActionResult;
                set => this.socketActionResult = value;
            }

            public string GetDiagnosticText()
            {
                // The starting capacity is only a hint, and the builder grows if the text is
                // longer.
                var builder = new StringBuilder(500);

                builder.AppendLine("File Exists Request Results");
                builder.AppendLine("---------------------------");
                builder.AppendLine("Exists: " + this.Exists);
                builder.AppendLine("Socket Results:" + this.SocketActionResult?.ToString());
                builder.AppendLine();

                var output = builder.ToString();

                // The output string is taken before clearing, so clearing the builder does not
                // change what is returned.
                builder.Clear();
                builder.Length = 0;

                return output;
            }

            public string ToString(string format)
            {
                return this.ToString(format, null);
            }

            public string ToString(string format, IFormatProvider formatProvider)
            {
                if (string.IsNullOrWhiteSpace(format)) return this.ToString();

                if (format.Equals("F", StringComparison.OrdinalIgnoreCase)) return this.GetDiagnosticText();

                return this.ToString();
            }
        }
    }
}
