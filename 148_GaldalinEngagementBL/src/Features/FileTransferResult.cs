/*
 * Collects the outcome of handling one file (machine, source and target paths, copy success, error
 * flag, messages, database-insert status, tab and workpaper ids) and renders it as multi-line
 * diagnostic text. Callers fill it in stages: the binder-request SetupFrom supplies the machine
 * name, the copy-request SetupFrom supplies paths and an initial result, ApplyResults records the
 * copy outcome, and the Apply overloads fold in encryption/compression or exception outcomes.
 * InError and FileMessage are shared by all these steps, and some steps replace them while others
 * append, so the order of calls decides the final state.
 */
namespace Galdalin.Engagement.BL.Features
{
    using Galdalin.CommonLibrary.Infrastructure;
    using Galdalin.Engagement.Infrastructure.Guids;
    using System;
    using System.Text;

    /// <summary>
    /// File Transfer Result
    /// </summary>
    public class FileTransferResult : IFormattable
    {
        private string machineName;
        private bool fileTransferred;
        private bool inError;
        private string fileMessage;
        private string sourcePath;
        private string targetPath;
        private bool insertedToDb;
        private string insertToDbMessage;
        private TabGuid tabId;
        private WorkpaperGuid workpaperId;
        private string index;
        private string name;
        /// <summary>
        /// Unlike the other strings, this one is not set by the constructor and stays null until
        /// the copy-request SetupFrom or the setter assigns it. In GetDiagnosticText, concatenating
        /// null yields just the label.
        /// </summary>
        private string originalSourcePath;

        /// <summary>
        /// Constructor.
        /// </summary>
        public FileTransferResult()
        {
            // Strings start empty rather than null, so the appending Apply starts from "" and the
            // diagnostic lines print blank values. The boolean flags keep their default of false.
            this.MachineName = string.Empty;
            this.FileMessage = string.Empty;
            this.SourcePath = string.Empty;
            this.TargetPath = string.Empty;
            this.InsertToDbMessage = string.Empty;
            // Both ids start as the empty GUID, which GetDiagnosticText prints as all zeros until
            // a caller assigns real ids.
            this.TabId = (TabGuid)Guid.Empty;
            this.WorkpaperId = (WorkpaperGuid)Guid.Empty;
            this.Name = string.Empty;
            this.Index = string.Empty;
        }
        /// <summary>
        /// Machine name
        /// </summary>
        public string MachineName
        {
            get
            {
                return this.machineName;
            }
            set
            {
                this.machineName = value;
            }
        }
        /// <summary>
        /// File Transferred
        /// </summary>
        public bool FileTransferred
        {
            get
            {
                return this.fileTransferred;
            }
            set
            {
                this.fileTransferred = value;
            }
        }
        /// <summary>
        /// In Error
        /// </summary>
        public bool InError
        {
            get
            {
                return this.inError;
            }
            set
            {
                this.inError = value;
            }
        }
        /// <summary>
        /// File message
        /// </summary>
        public string FileMessage
        {
            get
            {
                return this.fileMessage;
            }
            set
            {
                this.fileMessage = value;
            }
        }
        /// <summary>
        /// Source path
        /// </summary>
        public string SourcePath
        {
            get
            {
                return this.sourcePath;
            }
            set
            {
                this.sourcePath = value;
            }
        }
        /// <summary>
        /// Target path
        /// </summary>
        public string TargetPath
        {
            get
            {
                return this.targetPath;
            }
            set
            {
                this.targetPath = value;
            }
        }
        /// <summary>
        /// Inserted to database
        /// </summary>
        public bool InsertedToDb
        {
            get
            {
                return this.insertedToDb;
            }
            set
            {
                this.insertedToDb = value;
            }
        }
        /// <summary>
        /// Inserted to database message
        /// </summary>
        public string InsertToDbMessage
        {
            get
            {
                return this.insertToDbMessage;
            }
            set
            {
                this.insertToDbMessage = value;
            }
        }
        /// <summary>
        /// Tab Id
        /// </summary>
        public TabGuid TabId
        {
            get
            {
                return this.tabId;
            }
            set
            {
                this.tabId = value;
            }
        }
        /// <summary>
        /// Workpaper Id
        /// </summary>
        public WorkpaperGuid WorkpaperId
        {
            get
            {
                return this.workpaperId;
            }
            set
            {
                this.workpaperId = value;
            }
        }
        /// <summary>
        /// Index
        /// </summary>
        public string Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
            }
        }
        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        /// <summary>
        /// Original Source Path
        /// </summary>
        public string OriginalSourcePath
        {
            get
            {
                return this.originalSourcePath;
            }
            set
            {
                this.originalSourcePath = value;
            }
        }
        /// <summary>
        /// To string
        /// </summary>
        /// <param name="format"> The format. </param>
        /// <param name="formatProvider"> The format provider. </param>
        /// <returns> Returns a string for the given format.</returns>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Only "F" (either case) produces diagnostic text. Null, whitespace or any other
            // format falls back to the parameterless ToString, and formatProvider is never used.
            if (string.IsNullOrWhiteSpace(format))
            {
                return this.ToString();
            }

            // OrdinalIgnoreCase makes "f" and "F" equivalent.
            if (format.Equals("F", StringComparison.OrdinalIgnoreCase))
            {
                return this.GetDiagnosticText();
            }

            return this.ToString();
        }
        /// <summary>
        /// Get diagnostic text
        /// </summary>
        /// <returns> Returns diagnostic text.</returns>
        public string GetDiagnosticText()
        {
            // The 5000-character capacity is only an initial size. The builder grows if the text
            // is longer.
            var builder = new StringBuilder(5000);
            string returnText;

            builder.AppendLine("File Transfer Result");
            builder.AppendLine("--------------------");
            builder.AppendLine("Machine Name:" + this.MachineName);
            builder.AppendLine("FileTransferred: " + this.FileTransferred);
            builder.AppendLine("FileMessage: " + this.FileMessage);
            builder.AppendLine("SourcePath: " + this.SourcePath);
            builder.AppendLine("OriginalSourcePath: " + this.OriginalSourcePath);
            builder.AppendLine("TargetPath: " + this.TargetPath);
            builder.AppendLine("InsertedToDb: " + this.InsertedToDb);
            builder.AppendLine("InsertToDbMessage: " + this.InsertToDbMessage);
            // The typed ids are cast to EntityGuid to reach the underlying Guid value printed
            // here.
            builder.AppendLine("TabId: " + ((EntityGuid)this.TabId).Guid);
            builder.AppendLine("WorkpaperId: " + ((EntityGuid)this.WorkpaperId).Guid);
            builder.AppendLine("Index: " + this.Index);
            builder.AppendLine("Name: " + this.Name);
            builder.AppendLine();

            returnText = builder.ToString();
            builder.Clear();
            builder.Length = 0;

            // The string was produced by builder.ToString before the reset, so clearing the
            // builder does not change what is returned.
            return returnText;
        }
        /// <summary>
        /// Setup from tempaltes to binder request.
        /// </summary>
        /// <param name="request"> The request. </param>
        public void SetupFrom(Galdalin.Engagement.BL.Features.Binder.Template.AddTemplatesToBinderRequest request)
        {
            // Copies only the machine name from the request's target binder. All other fields keep
            // their current values.
            this.MachineName = request.TargetBinder.MachineName;
        }
        /// <summary>
        /// Apply results
        /// </summary>
        /// <param name="copyFileRequest"> The copy file request.</param>
        public void ApplyResults(Galdalin.Engagement.BL.Socket.FileAccess.CopyFileRequest copyFileRequest)
        {
            // FileTransferred mirrors the socket action's Success, and the private Apply then sets
            // InError to its opposite and appends its message. If SetupFrom was already called
            // with the same request, that message is appended a second time, e.g. "x" becomes
            // "xx".
            this.FileTransferred = copyFileRequest.ActionResult.Success;
            this.Apply(copyFileRequest.ActionResult);
        }
        /// <summary>
        /// Apply encrypt compress result
        /// </summary>
        /// <param name="encryptCompressResults"> The encrypt compress results. </param>
        public void Apply(Engagement.BL.Features.FileEncryptionCompression.EncryptedCompressFileResult encryptCompressResults)
        {
            // Both values are replaced, not appended, so any earlier copy message is discarded.
            // FileTransferred is left as it was. For example, Succeeded false with ErrorMessage
            // "bad key" gives InError true and FileMessage "bad key".
            this.InError = !encryptCompressResults.Succeeded;
            this.FileMessage = encryptCompressResults.ErrorMessage;
        }

        /// <summary>
        /// Setup from copy file request
        /// </summary>
        /// <param name="copyFileRequest">The copyFileRequest</param>
        public void SetupFrom(Engagement.BL.Socket.FileAccess.CopyFileRequest copyFileRequest)
        {
            // SourcePath and OriginalSourcePath start equal. After this only their setters can
            // make them differ.
            this.SourcePath = copyFileRequest.FullSourcePath;
            this.OriginalSourcePath = copyFileRequest.FullSourcePath;
            this.TargetPath = copyFileRequest.FullDestinationPath;
            // Unlike ApplyResults, this records InError and the message but leaves FileTransferred
            // at its current value.
            this.Apply(copyFileRequest.ActionResult);
        }
        private void Apply(Engagement.BL.Socket.FileActionResult actionResult)
        {
            // InError is set on every call, but the message is appended only when it has visible
            // text. Appends use no separator: starting from "", "Access denied" then "Retry" gives
            // "Access deniedRetry".
            this.InError = !actionResult.Success;
            if (!string.IsNullOrWhiteSpace(actionResult.Message))
            {
                this.FileMessage += actionResult.Message;
            }
        }

        /// <summary>
        /// Apply exception
        /// </summary>
        /// <param name="exception">The exception</param>
        public void Apply(Exception exception)
        {
            // An exception marks the file as not transferred and in error, and its message
            // replaces any accumulated FileMessage. Database and path fields are left untouched.
            this.FileTransferred = false;
            this.InError = true;
            this.FileMessage = exception.Message;
        }
    }
}
