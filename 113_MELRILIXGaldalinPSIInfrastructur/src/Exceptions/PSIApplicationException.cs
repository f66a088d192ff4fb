/*
 * Defines a serializable application exception that carries an error code and builds its message
 * by looking that code up in embedded resource tables. Every constructor passes the looked-up text
 * to the base exception first and only then stores the code, in some overloads appending a trimmed
 * failure code. Numeric codes at or above 21000 are read from the server infrastructure assembly's
 * resources and lower ones from this assembly; any other code gets a fixed unknown-error message.
 * GetObjectData and the serialization constructor carry the code across serialization under one
 * shared key.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Melrilix.ProSystemFx.GaldalinExceptions;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Exceptions
{
    [Serializable]
    public class PSIApplicationException : GaldalinApplicationException
    {
        #region Private Attributes

        /// <summary>
        /// Backing field for ExceptionErrorCode, which GetObjectData also reads directly.
        /// </summary>
        private String exceptionErrorCode;            //PSI Exception Number

        #endregion

        #region Consturctors

        /// <summary>
        /// With no code given, both the message and the stored code come from
        /// PSIExceptionConstants.Unknown_Error.
        /// </summary>
        public PSIApplicationException() :
            base(GetLongDescriptionFromRes(PSIExceptionConstants.Unknown_Error))
        {
            ExceptionErrorCode = PSIExceptionConstants.Unknown_Error;
        }

        public PSIApplicationException(String ExErrorCode) :
            base(GetLongDescriptionFromRes(ExErrorCode))
        {
            ExceptionErrorCode = ExErrorCode;
        }

        public PSIApplicationException(String ExErrorCode, Exception innerException) :
            base(GetLongDescriptionFromRes(ExErrorCode), innerException)
        {
            ExceptionErrorCode = ExErrorCode;
        }

        /// <summary>
        /// A non-empty FailureCode is trimmed and appended on its own line, so " E42 " adds
        /// "\nErrorCode : E42", while null or empty adds nothing. The stored ExceptionErrorCode
        /// stays ExErrorCode either way.
        /// </summary>
        public PSIApplicationException(String ExErrorCode, String FailureCode) :
            base(GetLongDescriptionFromRes(ExErrorCode) + (String.IsNullOrEmpty(FailureCode) ? string.Empty : ("\nErrorCode : " + FailureCode.Trim())))
        {
            ExceptionErrorCode = ExErrorCode;
        }

        public PSIApplicationException(String ExErrorCode, Exception innerException, String FailureCode) :
            base(GetLongDescriptionFromRes(ExErrorCode) + (String.IsNullOrEmpty(FailureCode) ? string.Empty : ("\nErrorCode : " + FailureCode.Trim())), innerException)
        {
            ExceptionErrorCode = ExErrorCode;
        }

        /// <summary>
        /// Reads the code back under the key that GetObjectData writes; renaming one key without
        /// the other loses the code on deserialization.
        /// </summary>
        protected PSIApplicationException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            if (info != null)
            {
                ExceptionErrorCode = info.GetString("ExceptionErrorCode");
            }
        }

        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first so the standard exception fields are kept alongside the
            // code.
            base.GetObjectData(info, context);
            if (info != null)
            {
                info.AddValue("ExceptionErrorCode", exceptionErrorCode);
            }
        }

        #endregion
        #region Public  Method(s)

        /// <summary>
        /// Gets the long description for the error code from the exception resources.
        /// </summary>
        /// <param name="ExErrorCode">Exception Error Code</param>
        public static string GetLongDescriptionFromRes(String ExErrorCode)
        {
            const string cPSIExceptionsRes = "MELRILIX.Galdalin.PSI.Infrastructure.Resources.PSIExceptions";
            const string cServerExceptionsRes = "MELRILIX.Galdalin.PSI.Server.Infrastructure.Resources.PSIServerExceptions";
            ResourceManager rm = null;
            string longDesc = String.Empty;

            try
            {
                int intExErrorCode;
                // Non-numeric or null codes skip the lookup entirely and end with the fallback
                // message.
                if (Int32.TryParse(ExErrorCode, out intExErrorCode))
                {
                    // For example, "21000" reads from PSIServerExceptions in the server assembly,
                    // while "20999" reads from PSIExceptions in this one. Assembly.Load failures
                    // propagate to the caller, including out of a constructor.
                    if (int.Parse(ExErrorCode, NumberStyles.Integer, CultureInfo.InvariantCulture) >= 21000)
                    {
                        var psiServerInfrastructureAssemblyInfo = Assembly.Load("MELRILIX.Galdalin.PSI.Server.Infrastructure");
                        if (psiServerInfrastructureAssemblyInfo != null)
                        {
                            rm = new ResourceManager(cServerExceptionsRes, psiServerInfrastructureAssemblyInfo);
                        }
                    }
                    else
                    {
                        var psiServerInfrastructureAssemblyInfo = Assembly.Load("MELRILIX.Galdalin.PSI.Infrastructure");
                        if (psiServerInfrastructureAssemblyInfo != null)
                        {
                            rm = new ResourceManager(cPSIExceptionsRes, psiServerInfrastructureAssemblyInfo);
                        }
                    }

                    if (rm != null)
                    {
                        // Resource keys are the code text itself, looked up for the current UI
                        // culture.
                        longDesc = rm.GetString(ExErrorCode, CultureInfo.CurrentUICulture);
                    }
                }
            }
            catch { throw; }

            // Covers non-numeric codes, a resource manager that was never created, and entries
            // missing from the resource table.
            if (String.IsNullOrEmpty(longDesc))
            {
                longDesc = "Unknown Error [Message Unretrievable].";
            }

            return longDesc;
        }
        #endregion

        #region Properties

        public string ExceptionErrorCode
        {
            get { return exceptionErrorCode; }
            set { exceptionErrorCode = value; }
        }

        #endregion
    }
}
