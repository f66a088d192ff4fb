using System;
using System.Security.Principal;
using System.Text;
using Galdalin.Engagement.BL.Security;
using Galdalin.Engagement.BL.Socket.FileAccess;
using Galdalin.Engagement.Entities;

namespace Galdalin.Engagement.BL.Socket.DirectoryAccess
{
    /// <summary>
    /// Represents a request to delete a directory and its contents from the server.
    /// Contains information about the source machine and directory to be deleted.
    /// </summary>
    public class DeleteDirectoryRequest : IFormattable
    {
        #region Fields

        /// <summary>
        /// DeleteRecursivally defaults to false, so only the named directory is targeted unless a
        /// caller sets it.
        /// </summary>
        private string _machineName;
        private string _directoryPath;
        private bool _deleteRecursivally = false;
        private RequestResults _result;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteDirectoryRequest"/> class.
        /// </summary>
        public DeleteDirectoryRequest()
        {
            // Results is created up front so a newly made request always has a results object to
            // fill in. Callers can still replace it with null through the setter.
            Results = new RequestResults();
        }

        #endregion

        #region Properties
        
        /// <summary>
        /// Gets or sets the name of the machine that the requesting user is logged into.
        /// </summary>
        public string MachineName
        {
            get { return _machineName; }
            set { _machineName = value; }
        }
        
        /// <summary>
        /// Gets or sets the path to the directory that will be deleted.
        /// </summary>
        public string DirectoryPath
        {
            get { return _directoryPath; }
            set { _directoryPath = value; }
        }

        /// <summary>
        /// Gets or sets whether the delete operation should occur recursively deleting
        /// the directory and all directories in the directory to be deleted.
        /// </summary>
        public bool DeleteRecursivally
        {
            get { return _deleteRecursivally; }
            set { _deleteRecursivally = value; }
        }
        
        /// <summary>
        /// Gets or sets the results of processing the request.
        /// </summary>
        public RequestResults Results
        {
            get { return _result; }
            set { _result = value; }
        }
        
        #endregion

        #region Public methods

        /// <summary>
        /// Blank or whitespace format, and any format other than "F" (compared case-insensitively),
        /// yield Object.ToString, which this class does not override, so only "F" or "f" produces
        /// the diagnostic text. The provider is ignored.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrWhiteSpace(format))
                return ToString();
            return format.Equals("F", StringComparison.OrdinalIgnoreCase) ? GetDiagnosticText() : ToString();
        }

        public string GetDiagnosticText()
        {
            // Capacity is only an initial size; the builder grows if the path or results text is
            // longer.
            StringBuilder sbResult = new StringBuilder(5000);

            sbResult.AppendLine("Deleted Directory Request");
            sbResult.AppendLine("-------------------");
            sbResult.AppendLine("Machine Name: " + MachineName);
            sbResult.AppendLine("Directory Path: " + DirectoryPath);
            // The null-conditional keeps the text valid when Results has been set to null, leaving
            // the line as "Results: " with nothing after it. ToString here is Object.ToString,
            // which gives the nested type name, not the results' diagnostic text.
            sbResult.AppendLine("Results: " + Results?.ToString());
            sbResult.AppendLine();

            // The string is taken before the builder is cleared; clearing afterwards does not
            // affect the returned copy.
            string result = sbResult.ToString();
            sbResult.Clear();
            sbResult.Length = 0;
            return result;
        }

        #endregion

        #region ToString Methods

        /// <summary>
        /// Returns a formatted string representation of the object based on the specified format.
        /// </summary>
        /// <param name="format">The format to use when converting to a string.</param>
        /// <returns>A string representation of the object based on the specified format.</returns>
        public string ToString(string format)
        {
            // A null provider is passed on; the format alone decides the output.
            return ToString(format, null);
        }

        /// <summary>
        /// Contains the results of processing the result.
        /// </summary>
        public class RequestResults : IFormattable
        {
            #region Fields

            private bool _deleted;
            private FileActionResult _results;

            #endregion
            
            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="RequestResults"/> class.
            /// </summary>
            public RequestResults()
            {
                // Created here so that FileActionResult is non-null for a newly made result.
                FileActionResult = new FileActionResult();
            }

            #endregion

            #region Properties

            /// <summary>
            /// Gets or sets whether the directory was deleted successfully.
            /// </summary>
            public bool Deleted
            {
                get { return _deleted; }
                set { _deleted = value; }
            }
            
            /// <summary>
            /// Gets or sets the socket connection results of processing the connectionRequest.
            /// </summary>
            public FileActionResult FileActionResult
            {
                get { return _results; }
                set { _results = value; }
            }
            
            #endregion

            #region Public methods

            /// <summary>
            /// Same rule as the outer request: only "F" or "f" returns the diagnostic text, and
            /// every other format falls back to Object.ToString.
            /// </summary>
            public string ToString(string format, IFormatProvider formatProvider)
            {
                if (string.IsNullOrWhiteSpace(format))
                    return ToString();
                return format.Equals("F", StringComparison.OrdinalIgnoreCase) ? GetDiagnosticText() : ToString();
            }

            public string GetDiagnosticText()
            {
                StringBuilder sbResult = new StringBuilder(5000);

                sbResult.AppendLine("Delete File Request Results");
                sbResult.AppendLine("---------------------------");
                sbResult.AppendLine("Deleted: " + Deleted.ToString());
                // Prints nothing after the label when FileActionResult has been set to null.
                sbResult.AppendLine("Socket Results: " + FileActionResult?.ToString());
                sbResult.AppendLine();

                string result = sbResult.ToString();
                sbResult.Clear();
                sbResult.Length = 0;
                return result;
            }

            #endregion

            #region ToStringMethods
            
            /// <summary>
            /// Returns a formatted string representation of the object based on the specified format.
            /// </summary>
            /// <param name="format">The format to use when converting to a string.</param>
            /// <returns>A string representation of the object based on the specified format.</returns>
            public string ToString(string format)
            {
                return ToString(format, null);
            }
            #endregion
        }
    }
    #endregion
}
