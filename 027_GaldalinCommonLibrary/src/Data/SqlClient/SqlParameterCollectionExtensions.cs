using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Diagnostics.Backends.Log4Net;
using System;
using System.Data.SqlClient;

namespace Galdalin.CommonLibrary.Data.SqlClient
{
    /// <summary>
    /// These helpers extend the collection directly, for callers that hold Parameters and not the
    /// command.
    /// </summary>
    public static class SqlParameterCollectionExtensions
    {
        /// <summary>
        /// Adds a value to the end of the parameters collection.
        /// </summary>
        /// <param name="parameters">The <see cref="SqlParameterCollection"/> to add to.</param>
        /// <param name="parameterName">The name of the parameter to be added.</param>
        /// <param name="guid">The value of the parameter to be added.</param>
        [Log(AttributeExclude =true, Level=LogLevel.Error, Backend=typeof(LoggingBackendAdapter))]
        public static System.Data.SqlClient.SqlParameter AddWithValue(
            this System.Data.SqlClient.SqlParameterCollection parameters,
            string parameterName, Guid guid)
        {
            // Instance methods win over extensions, so this binds to
            // SqlParameterCollection.AddWithValue(string, object) with a boxed Guid and does not
            // recurse.
            return parameters.AddWithValue(parameterName, guid);
        }

        /// <summary>
        /// Adds a value to the end of the parameters collection.
        /// </summary>
        /// <param name="parameters">The <see cref="SqlParameterCollection"/> to add to.</param>
        /// <param name="parameterName">The name of the parameter to be added.</param>
        /// <param name="entityGuid">The value of the parameter to be added.</param>
        [Log(AttributeExclude =true, Level=LogLevel.Error, Backend=typeof(LoggingBackendAdapter))]
        public static System.Data.SqlClient.SqlParameter AddWithValue(
            this System.Data.SqlClient.SqlParameterCollection parameters,
            string parameterName, Infrastructure.EntityGuid entityGuid)
        {
            // Converting to System.Guid first gives the provider a type it can map. The call then
            // binds to the instance method, not to the Guid overload above.
            return parameters.AddWithValue(parameterName, (System.Guid)entityGuid);
        }
    }
}
