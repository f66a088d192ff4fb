/*
 * Holds the outcome of a socket file action as a success flag, HResult, message and exception
 * text, all changeable only through its own methods. A new instance starts as failed with empty
 * text. SetSuccess and the Fail overloads set the outcome. Apply either copies another result or
 * folds in an encryption/compression result. Callers can read it as a block of diagnostic text.
 */
using Galdalin.Engagement.BL.Features.FileEncryptionCompression;
using System;
using System.Text;

namespace Galdalin.Engagement.BL.Socket
{
    public class FileActionResult : IFormattable
    {
        private bool _Success;
        private long _HResult;
        private string _Message;
        private string _ExceptionText;

        /// <summary>
        /// Starts as failed, so a result that nothing ever sets still reports failure.
        /// </summary>
        public FileActionResult()
        {
            Success = false;
            HResult = 0;
            Message = string.Empty;
            ExceptionText = string.Empty;
        }

        public bool Success
        {
            get
            {
                return _Success;
            }
            private set
            {
                _Success = value;
            }
        }

        public long HResult
        {
            get
            {
                return _HResult;
            }
            private set
            {
                _HResult = value;
            }
        }

        public string Message
        {
            get
            {
                return _Message;
            }
            private set
            {
                _Message = value;
            }
        }

        public string ExceptionText
        {
            get
            {
                return _ExceptionText;
            }
            private set
            {
                _ExceptionText = value;
            }
        }

        /// <summary>
        /// Only the "F" format, in any case, gives the diagnostic text; blank or any other format
        /// falls back to the default object text. The format provider is ignored.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrWhiteSpace(format))
            { return base.ToString(); }

            else if (format.Equals("F", StringComparison.OrdinalIgnoreCase))
            { return GetDiagnosticText(); }

            else
            { return base.ToString(); }
        }

        public string GetDiagnosticText()
        {
            var sb = new StringBuilder(500);

            sb.AppendLine("Socket Action Result");
            sb.AppendLine("--------------------");
            sb.AppendLine("Success: " + Success.ToString());
            sb.AppendLine("HResult: " + HResult.ToString());
            sb.AppendLine("Message: " + Message);
            sb.AppendLine("Exception Text: " + ExceptionText);
            sb.AppendLine();

            // The text is taken before the builder is cleared, so clearing does not affect the
            // returned string.
            var strResults = sb.ToString();
            sb.Clear();
            sb.Length = 0;

            return strResults;
        }

        /// <summary>
        /// Copies all four fields, so any earlier outcome here is replaced entirely.
        /// </summary>
        public void Apply(FileActionResult actionResult)
        {
            Success = actionResult.Success;
            HResult = actionResult.HResult;
            Message = actionResult.Message;
            ExceptionText = actionResult.ExceptionText;
        }

        public void SetSuccess()
        {
            Success = true;
            HResult = 0L;
            Message = string.Empty;
            ExceptionText = string.Empty;
        }

        /// <summary>
        /// Uses a fixed message and keeps the exception's message as the exception text; HResult
        /// keeps whatever value it already had.
        /// </summary>
        public void Fail(Exception exception)
        {
            Success = false;
            Message = "System Failure";
            ExceptionText = exception.Message;
        }

        /// <summary>
        /// Only the flag and message change, so the exception text and HResult from before stay as
        /// they were.
        /// </summary>
        public void Fail<T>(FileResult<T> fileResult)
        {
            Success = false;
            Message = fileResult.ErrorMessage;
        }

        public void Fail(string message)
        {
            Success = false;
            Message = message;
        }

        /// <summary>
        /// Merges rather than replaces: success is ANDed, so it can stay true or become false but
        /// never turn true, and both texts are appended to what is already there.
        /// </summary>
        public void Apply(EncryptedCompressFileResult compressResults)
        {
            Success = Success && compressResults.Succeeded;
            Message += compressResults.ErrorMessage;
            ExceptionText += compressResults.ExceptionText;
        }
    }
}
