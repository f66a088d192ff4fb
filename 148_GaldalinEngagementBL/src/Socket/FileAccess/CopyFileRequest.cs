/*
 * Describes one file copy between machines: target and local machine names, a central flag, full
 * source and destination paths, and a local file-copy preference. It also holds the outcome fields
 * Processed and ActionResult, which the executing command writes. ActionResult can be replaced
 * only inside the class, so callers change the instance the constructor created. The "F" format,
 * in any case, lists every property; other formats give the default object text. Results of an
 * encryption or compression step can be merged into ActionResult through Apply.
 */
using System;
using System.Text;
using Galdalin.Engagement.BL.Features.FileEncryptionCompression;

namespace Galdalin.Engagement.BL.Socket.FileAccess
{
    public class CopyFileRequest : IFormattable
    {
        #region Fields

        private string _targetMachineName;
        private string _localMachineName;
        private bool _isCentral;
        private string _fullSourcePath;
        private string _fullDestinationPath;
        private FileActionResult _actionResult;
        private bool _processed;
        private bool _localUseFileCopy;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Strings start empty rather than null, so the diagnostic text shows blank values.
        /// LocalUseFileCopy defaults to true, and Processed stays false until a command runs.
        /// </summary>
        public CopyFileRequest()
        {
            TargetMachineName = string.Empty;
            LocalMachineName = string.Empty;
            FullSourcePath = string.Empty;
            FullDestinationPath = string.Empty;
            Processed = false;
            ActionResult = new FileActionResult();
            LocalUseFileCopy = true;
        }

        #endregion Constructors

        #region Properites

        public string TargetMachineName
        {
            get { return _targetMachineName; }
            set { _targetMachineName = value; }
        }

        public string LocalMachineName
        {
            get { return _localMachineName; }
            set { _localMachineName = value; }
        }

        public bool IsCentral
        {
            get { return _isCentral; }
            set { _isCentral = value; }
        }

        public string FullSourcePath
        {
            get { return _fullSourcePath; }
            set { _fullSourcePath = value; }
        }

        public string FullDestinationPath
        {
            get { return _fullDestinationPath; }
            set { _fullDestinationPath = value; }
        }

        public FileActionResult ActionResult
        {
            get { return _actionResult; }
            // Within this class only the constructor assigns this setter, so commands work on that
            // single result instance.
            private set { _actionResult = value; }
        }

        public bool Processed
        {
            get { return _processed; }
            set { _processed = value; }
        }

        public bool LocalUseFileCopy
        {
            get { return _localUseFileCopy; }
            set { _localUseFileCopy = value; }
        }

        #endregion Properites

        #region Methods

        public string GetDiagnosticText()
        {
            StringBuilder sb = new StringBuilder(5000);
            sb.AppendLine("Copy File Request");
            sb.AppendLine("-----------------");
            sb.AppendLine("TargetMachineName: " + TargetMachineName);
            sb.AppendLine("LocalMachineName: " + LocalMachineName);
            sb.AppendLine("IsCentral: " + IsCentral.ToString());
            sb.AppendLine("FullSourcePath: " + FullSourcePath);
            sb.AppendLine("FullDestinationPath: " + FullDestinationPath);
            sb.AppendLine("Processed: " + Processed.ToString());
            sb.AppendLine("LocalUseFileCopy: " + LocalUseFileCopy.ToString());
            // String concatenation renders ActionResult through its own ToString.
            sb.AppendLine("Result: " + ActionResult);
            sb.AppendLine();
            string message = sb.ToString();
            sb.Clear();
            sb.Length = 0;
            return message;
        }

        #endregion Methods

        #region IFormattable members

        public string ToString(string format)
        {
            return ToString(format, null);
        }

        /// <summary>
        /// The provider argument is ignored; only the format string chooses the output.
        /// </summary>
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

        #endregion IFormattable members

        #region False hit encryption/Compression Results 
        /// <summary>
        /// Delegates to FileActionResult.Apply, folding the compression or encryption results into
        /// this request's outcome.
        /// </summary>
        public void Apply(EncryptedCompressFileResult compressResults)
        {
            ActionResult.Apply(compressResults);
        }
        #endregion
    }
}
