/*
 * Looks up a readable error description for a numeric error code in one of two embedded resource
 * tables, picked by code range, and falls back to a fixed message when nothing is found.
 */
using System;
using System.Linq;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Exceptions
{
    public class ExceptionHelper
    {
        /// <summary>
        /// Retrieves the Error Description from Resource for the Exception Error Code:e
        /// </summary>
        /// <param name="exceptionErrorCode">Error Code
        ///  </param>
        /// <returns>Error Description
        /// </returns>
        public static string GetErrorDescriptionByCode(string exceptionErrorCode)
        {
	        string exceptionResourceFileQualifiedName = "MELRILIX.Galdalin.PSI.Infrastructure.Resources.PSIExceptions";
	        string serverExceptionResourceFileQualifiedName = "MELRILIX.Galdalin.PSI.Server.Infrastructure.Resources.PSIServerExceptions";
            ResourceManager rm=null;
            string errorDescription=string .Empty ;
            try
            {
                Int32 i;
                // Non-numeric codes skip the lookup entirely and end with the fallback message.
                if (Int32.TryParse(exceptionErrorCode, out i))
                {
                    // Codes from 21000 up are read from the server assembly's table and lower ones
                    // from this assembly's: "21000" goes to the server resources, "20999" to the
                    // local ones.
                    if (Int32.Parse(exceptionErrorCode, System.Globalization.CultureInfo.InvariantCulture) >= 21000)
                    {
                        // Assembly.Load throws when the assembly cannot be found, and the catch
                        // below rethrows that exception unchanged to the caller.
                        Assembly resourceAssembly = Assembly.Load("MELRILIX.Galdalin.PSI.Server.Infrastructure");
                        if (resourceAssembly != null)
                        {
                            rm = new ResourceManager(serverExceptionResourceFileQualifiedName, resourceAssembly);
                        }
                    }
                    else
                    {
                        Assembly resourceAssembly = Assembly.Load("MELRILIX.Galdalin.PSI.Infrastructure");
                        if (resourceAssembly != null)
                        {
                            rm = new ResourceManager(exceptionResourceFileQualifiedName, resourceAssembly);
                        }
                    }
                    if (rm != null)
                    {
                        // GetString returns null for a key missing from the table, which the check
                        // below turns into the fallback message.
                        errorDescription = rm.GetString(exceptionErrorCode, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
            }
            catch
            {
                throw;
            }

            if (string.IsNullOrEmpty(errorDescription))
            {
                errorDescription = "Unknown Error [Message Unretrievable].";
            }

            return errorDescription;
        }
    }
}
