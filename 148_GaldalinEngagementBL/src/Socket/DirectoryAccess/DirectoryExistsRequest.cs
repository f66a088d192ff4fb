using System;
using System.Security.Principal;
using System.Text;
using Galdalin.Engagement.BL.Security;
using Galdalin.Engagement.BL.Socket.FileAccess;
using Galdalin.Engagement.Entities;

namespace Galdalin.Engagement.BL.Socket.DirectoryAccess
{
    /// <summary>
    /// Represents a request to check if a directory exists on the server. Contains information about the
    /// source machine and directory to be checked.
    /// </summary>
    public class DirectoryExistsRequest : IFormattable
    {
        #region Fields

        private string _machineName;
        private string _directoryPath;
        private RequestResults _result;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryExistsRequest"/> class.
        /// </summary>
        public DirectoryExistsRequest()
        {
            // Results is created here so Execute can write Exists and SocketActionResult without a
            // null check on a fresh request.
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
        /// Gets or sets the path to the directory that will be checked on the server.
        /// </summary>
        public string DirectoryPath
        {
            get { return _directoryPath; }
            set { _directoryPath = value; }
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
        
        #region ToString Methods
        
        /// <summary>
        /// Returns a formatted string representation of the object based on the specified format.
        /// </summary>
        /// <param name="format">The format to use when converting to a string.</param>
        /// <returns>A string representation of the object based on the specified format.</returns>
        public string ToString(string format)
        {
            return ToString(format, null);
        }

        /// <summary>
        /// Only "F" or "f" returns GetDiagnosticText; null, blank or any other format returns
        /// Object.ToString because the class does not override it. The provider is not used.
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

            sbResult.AppendLine("Directory Exists Request");
            sbResult.AppendLine("-------------------");
            sbResult.AppendLine("Machine Name: " + MachineName);
            sbResult.AppendLine("Directory Path: " + DirectoryPath);
            // No space follows the colon, unlike the other labels. Results?.ToString yields the
            // nested type name rather than its diagnostic text, and an empty value when Results is
            // null.
            sbResult.AppendLine("Results:" + Results?.ToString());
            sbResult.AppendLine();

            string result = sbResult.ToString();
            sbResult.Clear();
            sbResult.Length = 0;
            return result;
        }

        #endregion

        #region Results Class

        /// <summary>
        /// Contains the results of processing the result.
        /// </summary>
        public class RequestResults : IFormattable
        {
            #region Fields

            private bool _exists;
            private FileActionResult _results;

            #endregion

            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="RequestResults"/> class.
            /// </summary>
            public RequestResults()
            {
                // SocketActionResult starts non-null so Execute can call SetSuccess or Fail on it
                // directly.
                SocketActionResult = new FileActionResult();
            }

            #endregion

            #region Properties

            /// <summary>
            /// Gets or sets whether the directory exists on the server
            /// </summary>
            public bool Exists
            {
                get { return _exists; }
                set { _exists = value; }
            }

            /// <summary>
            /// Gets or sets the socket connection results of processing the connectionRequest.
            /// </summary>
            public FileActionResult SocketActionResult
            {
                get { return _results; }
                set { _results = value; }
            }
            #endregion

            #region Public methods

            public string GetDiagnosticText()
            {
                // This builder starts at 500 characters, versus 5000 for the request text, but
                // grows as needed either way.
                StringBuilder sbResult = new StringBuilder(500);

                sbResult.AppendLine("Directory Exists Request Results");
                sbResult.AppendLine("---------------------------");
                sbResult.AppendLine("Exists: " + Exists.ToString());
                // A null SocketActionResult leaves the line ending at the label.
                sbResult.AppendLine("Socket Results:" + SocketActionResult?.ToString());
                sbResult.AppendLine();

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
                return ToString(format, null);
            }

            /// <summary>
            /// Same selection rule as the outer request: "F" in any case gives the diagnostic text,
            /// anything else Object.ToString.
            /// </summary>
            public string ToString(string format, IFormatProvider formatProvider)
            {
                if (string.IsNullOrWhiteSpace(format))
                    return ToString();
                return format.Equals("F", StringComparison.OrdinalIgnoreCase) ? GetDiagnosticText() : ToString();
            }

            #endregion
        }
        #endregion
    }
}
