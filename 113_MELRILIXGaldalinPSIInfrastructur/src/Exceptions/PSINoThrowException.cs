using System;
using System.Linq;
using System.Text;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using Melrilix.ProSystemFx.GaldalinExceptions;


namespace MELRILIX.Galdalin.PSI.Infrastructure.Exceptions
{
    /// <summary>
    /// Any Exception that can be handled with pop-up and a message can be made a PSINoThrowException and thrown.
    /// This is useful for exceptions that are caught arround Web-Service calls.
    /// MUST NOT BE UTILISED FOR UNHANDELLED EXCEPTIONS.
    /// </summary>
    [Serializable]
    public class PSINoThrowException : GaldalinApplicationException
    {

        #region Constructors - Default
        
        /// <summary>
        /// The base constructor runs GetLongDescriptionFromRes before this body, so a resource or
        /// assembly load failure throws before ExceptionErrorCode is set.
        /// </summary>
        public PSINoThrowException()
            : base(GetLongDescriptionFromRes(PSIExceptionConstants.Unknown_Error))
        {
            ExceptionErrorCode = PSIExceptionConstants.Unknown_Error;
        }

        /// <summary>
        /// Message text comes from the code. A null or non-numeric code yields "Unknown Error
        /// [Message Unretrievable]." while still being stored as given.
        /// </summary>
        public PSINoThrowException(string ExErrorCode)
            : base(GetLongDescriptionFromRes(ExErrorCode))
        {
            ExceptionErrorCode = ExErrorCode;
        }

        /// <summary>
        /// The inner exception keeps the original failure while the message stays the resource text
        /// for the code.
        /// </summary>
        public PSINoThrowException(string ExErrorCode, System.Exception innerException)
            : base(GetLongDescriptionFromRes(ExErrorCode), innerException)
        {
            ExceptionErrorCode = ExErrorCode;
        }

        /// <summary>
        /// Constructor useful to bind a error code not not in PSIException constants.
        /// 
        /// E.g.: When Autoflow wants to propogate a error code from the back-end service, yet say a error occured while creating PSI project.
        /// Use second param to bind a backend service error code.
        /// </summary>
        public PSINoThrowException(string ExErrorCode, string FailureCode)
            : base(GetLongDescriptionFromRes(ExErrorCode)+((String.IsNullOrEmpty(FailureCode)) ? "" : "\nErrorCode : " + FailureCode.Trim()))
        {
            // The failure code is trimmed and appended on its own line. For example, FailureCode "
            // 42 " gives "<message>\nErrorCode : 42". A null or empty FailureCode appends nothing.
            ExceptionErrorCode = ExErrorCode;
        }

        /// <summary>
        /// Constructor useful to bind a error code not not in PSIException constants.
        /// 
        /// E.g.: When Autoflow wants to propogate a error code from the back-end service, yet say a error occured while creating PSI project.
        /// Use second param to bind a backend service error code.
        /// </summary>
        public PSINoThrowException(string ExErrorCode, System.Exception innerException, string FailureCode)
            : base(GetLongDescriptionFromRes(ExErrorCode) + ((String.IsNullOrEmpty(FailureCode)) ? "" : "\nErrorCode : " + FailureCode.Trim()), innerException)
        {
            // Same message composition as the two-string constructor, plus the inner exception.
            ExceptionErrorCode = ExErrorCode;
        }
        #endregion

        #region Protected Constructors
        /// <summary>
        /// The key "ExceptionErrorCode" must match the one written in GetObjectData, or
        /// deserialization fails to find the value.
        /// </summary>
        protected PSINoThrowException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info != null)
            {
                // GetString returns null when the stored value was null, so the error code
                // round-trips as null.
                ExceptionErrorCode = info.GetString("ExceptionErrorCode");
            }
        }
        #endregion


        #region GetObjectData
        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first so the message and inner exception are serialized along
            // with the code.
            base.GetObjectData(info, context);
            if (info != null)
            {
                info.AddValue("ExceptionErrorCode", exceptionErrorCode);
            }
        }
        #endregion

        #region PSINoThrowException specific properties
        private string exceptionErrorCode;

        public string ExceptionErrorCode
        {
            get { return exceptionErrorCode; }
            set { exceptionErrorCode = value; }
        }
        #endregion

        #region Exception Details for different ErrorCodes
        /// <summary>
        /// This method retreives Resx at runtime and gets the long description.
        /// </summary>
        private static string GetLongDescriptionFromRes(string ExErrorCode)
        {
            //For Exceptions.
            const string ASSEMBLY_NAME = "MELRILIX.Galdalin.PSI.Infrastructure.Resources.PSIExceptions";
           
            //For Server Exceptions.
            const string SERVER_ASSEMBLY_NAME = "MELRILIX.Galdalin.PSI.Server.Infrastructure.Resources.PSIServerExceptions";

            ResourceManager resManagerObj = null;
            string returnString = string.Empty;

            try
            {
                int intExcepCode;

                // A non-numeric or null code skips both assemblies, and the fallback text is
                // returned.
                if (Int32.TryParse(ExErrorCode, out intExcepCode))
                {
                    //Server Exceptions start from 21000.
                    if (Int32.Parse(ExErrorCode, CultureInfo.InvariantCulture) >= 21000)
                    {
                        // Assembly.Load throws if the server assembly cannot be found. The catch
                        // below rethrows, so the exception constructor fails.
                        Assembly resAssemblyObj = Assembly.Load("MELRILIX.Galdalin.PSI.Server.Infrastructure");

                        if (resAssemblyObj != null)
                        {
                            resManagerObj = new ResourceManager(SERVER_ASSEMBLY_NAME, resAssemblyObj);
                        }
                    }
                    else
                    {
                        Assembly resAssemblyObj = Assembly.Load("MELRILIX.Galdalin.PSI.Infrastructure");

                        if (resAssemblyObj != null)
                        {
                            resManagerObj = new ResourceManager(ASSEMBLY_NAME, resAssemblyObj);
                        }
                    }
                }

                if (resManagerObj != null)
                {
                    // Lookup always uses the invariant culture, not the current UI culture. The
                    // key is the code string exactly as passed, with leading zeros kept.
                    returnString = resManagerObj.GetString(ExErrorCode, CultureInfo.InvariantCulture);
                }
            }
            catch
            { throw; }

            // A missing resource entry returns null, and an empty one returns "". Both become the
            // fixed fallback text.
            if (String.IsNullOrEmpty(returnString))
            {
                returnString = "Unknown Error [Message Unretrievable].";
            }

            return returnString;
        }
        #endregion
    }
}
