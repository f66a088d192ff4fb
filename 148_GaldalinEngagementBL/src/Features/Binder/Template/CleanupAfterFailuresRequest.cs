/*
 * Carries the inputs and the outcome of a cleanup pass after failed file transfers: a flag that
 * chooses local or remote deletion, the transfer results whose files are to be removed, and a
 * collector for what happened. RequestResults gathers one CleanedUpResult per file that a deleter
 * reports, either with a plain success flag or with an exception whose message is kept. Each
 * type's ToString builds multi-line text for tracing, and the request's text includes the results'
 * text.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Galdalin.Engagement.BL.Features.Binder.Template
{
    public class CleanupAfterFailuresRequest
    {
        public bool UseFileSystem { get; set; }
        public List<FileTransferResult> TransferResults { get; set; }
        public RequestResults Results { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder(5000);
            sb.AppendLine("Cleanup After Failures Request");
            sb.AppendLine("-------------------------------");
            sb.AppendLine("Use File System: " + UseFileSystem);
            sb.AppendLine("Transfer Results: ");
            // TransferResults must be set before ToString is called, because this loop enumerates
            // it.
            foreach (var result in TransferResults)
            {
                sb.AppendLine(result.ToString());
            }
            // If Results is null, nothing is printed after the label, because string concatenation
            // treats null as empty.
            sb.AppendLine("Results: " + Results);
            sb.AppendLine();
            var response = sb.ToString();
            sb.Clear();
            sb.Length = 0;
            return response;
        }

        public class RequestResults
        {
            public List<CleanedUpResult> Info { get; set; }

            public RequestResults()
            {
                // Info starts as an empty list, so either AddInfo overload works on a new instance
                // without further setup.
                Info = new List<CleanedUpResult>();
            }

            public void AddInfo(string filePath, bool succeeded)
            {
                Info.Add(new CleanedUpResult(filePath, succeeded));
            }

            public override string ToString()
            {
                var sb = new StringBuilder(5000);
                sb.AppendLine("Cleanup After Failures Results");
                sb.AppendLine("------------------------------");
                foreach (var cleanedUpResult in Info)
                {
                    sb.AppendLine(cleanedUpResult.ToString());
                }
                sb.AppendLine();
                var response = sb.ToString();
                sb.Clear();
                sb.Length = 0;
                return response;
            }

            public void AddInfo(string filePath, Exception exception)
            {
                Info.Add(new CleanedUpResult(filePath, exception));
            }
        }

        public class CleanedUpResult
        {
            public CleanedUpResult(string filePath, bool succeeded)
            {
                this.Succeeded = succeeded;
                this.FilePath = filePath;
            }

            /// <summary>
            /// This overload always records a failure. It reads exception.Message, so the exception
            /// passed in must not be null.
            /// </summary>
            public CleanedUpResult(string filePath, Exception exception)
            {
                this.Succeeded = false;
                this.ExceptionText = exception.Message;
                this.FilePath = filePath;
            }

            public string FilePath { get; set; }
            public bool Succeeded { get; set; }
            public string ExceptionText { get; set; }

            /// <summary>
            /// Only the path and the success flag are printed. ExceptionText is left out of this
            /// text.
            /// </summary>
            public override string ToString()
            {
                var sb = new StringBuilder(500);
                sb.AppendLine("Cleaned Up Result");
                sb.AppendLine("-----------------");
                sb.AppendLine("File Path: " + FilePath);
                sb.AppendLine("Succeeded: " + Succeeded);
                sb.AppendLine();
                var response = sb.ToString();
                sb.Clear();
                sb.Length = 0;
                return response;
            }
        }
    }
}
