using Galdalin.CommonLibrary.Infrastructure;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Diagnostics.Backends.Log4Net;
using System.Data.SqlClient;

namespace Galdalin.CommonLibrary.Data.SqlClient
{
    /// <summary>
    /// Each overload forwards to the collection's own AddWithValue(string, object), which infers
    /// the SQL type from the runtime type of the value, so the overload that is picked decides what
    /// the database receives.
    /// </summary>
    public static class SqlCommandExtensions
    {
        /// <summary>
        /// Adds a value to the end of the parameters collection.
        /// </summary>
        /// <param name="command">The <see cref="SqlCommand"/> to add to.</param>
        /// <param name="parameterName">The name of the parameter to be added.</param>
        /// <param name="value">The value of the parameter to be added.</param>
        [Log(AttributeExclude =true, Level=LogLevel.Error, Backend=typeof(LoggingBackendAdapter))]
        public static System.Data.SqlClient.SqlParameter AddWithValue(
            this System.Data.SqlClient.SqlCommand command,
            string parameterName, object value)
        {
            // This call reaches the instance method on SqlParameterCollection, not one of these
            // extensions. C# prefers instance methods over extension methods, so this does not
            // call back into itself.
            return command.Parameters.AddWithValue(parameterName, value);
        }

        /// <summary>
        /// Adds a value to the end of the parameters collection.
        /// </summary>
        /// <param name="command">The <see cref="SqlCommand"/> to add to.</param>
        /// <param name="parameterName">The name of the parameter to be added.</param>
        /// <param name="value">The value of the parameter to be added.</param>
        [Log(AttributeExclude =true, Level=LogLevel.Error, Backend=typeof(LoggingBackendAdapter))]
        public static System.Data.SqlClient.SqlParameter AddWithValue(
            this System.Data.SqlClient.SqlCommand command,
            string parameterName, string value)
        {
            // Having a typed overload lets a string argument bind here, not to the object
            // overload. The value is still passed on as object.
            return command.Parameters.AddWithValue(parameterName, value);
        }

        /// <summary>
        /// Adds a value to the end of the parameters collection.
        /// </summary>
        /// <param name="command">The <see cref="SqlCommand"/> to add to.</param>
        /// <param name="parameterName">The name of the parameter to be added.</param>
        /// <param name="value">The value of the parameter to be added.</param>
        [Log(AttributeExclude =true, Level=LogLevel.Error, Backend=typeof(LoggingBackendAdapter))]
        public static System.Data.SqlClient.SqlParameter AddWithValue(
            this System.Data.SqlClient.SqlCommand command,
            string parameterName, int value)
        {
            // The int is boxed here, so the inferred parameter type follows Int32.
            return command.Parameters.AddWithValue(parameterName, value);
        }

        /// <summary>
        /// Adds a value to the end of the parameters collection.
        /// </summary>
        /// <param name="command">The <see cref="SqlCommand"/> to add to.</param>
        /// <param name="parameterName">The name of the parameter to be added.</param>
        /// <param name="value">The value of the parameter to be added.</param>
        [Log(AttributeExclude =true, Level=LogLevel.Error, Backend=typeof(LoggingBackendAdapter))]
        public static System.Data.SqlClient.SqlParameter AddWithValue(
            this System.Data.SqlClient.SqlCommand command,
            string parameterName, short value)
        {
            // The short is boxed as Int16, so it is not widened to int when the parameter type is
            // inferred.
            return command.Parameters.AddWithValue(parameterName, value);
        }

        /// <summary>
        /// Adds a value to the end of the parameters collection.
        /// </summary>
        /// <param name="command">The <see cref="SqlCommand"/> to add to.</param>
        /// <param name="parameterName">The name of the parameter to be added.</param>
        /// <param name="entityGuid">The value of the parameter to be added.</param>
        [Log(AttributeExclude =true, Level=LogLevel.Error, Backend=typeof(LoggingBackendAdapter))]
        public static System.Data.SqlClient.SqlParameter AddWithValue(
            this System.Data.SqlClient.SqlCommand command,
            string parameterName, EntityGuid entityGuid)
        {
            // The cast is needed because the provider cannot infer a SQL type from EntityGuid.
            // After the conversion, the value is sent as a plain Guid.
            return command.Parameters.AddWithValue(parameterName, (System.Guid)entityGuid);
        }
    }
}
