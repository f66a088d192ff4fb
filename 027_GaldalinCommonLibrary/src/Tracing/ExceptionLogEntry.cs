using System;
using System.Runtime.Serialization;

namespace Galdalin.CommonLibrary.Tracing
{
    /// <summary>
    /// Entry for the exception log
    /// </summary>
    [DataContract]
    public class ExceptionLogEntry
    {
        /// <summary>
        /// Time when the exception happened.
        /// </summary>
        [DataMember]
        public DateTime DateTime;

        /// <summary>
        /// Time when the exception happened, as an ISO formatted string (for serialization).
        /// </summary>
        [DataMember]
        public string DateTimeString;

        /// <summary>
        /// Exception.Source.
        /// </summary>
        [DataMember]
        public string Source;

        /// <summary>
        /// Type of exception being handled.
        /// </summary>
        [DataMember]
        public string Type;

        /// <summary>
        /// Extended information, based on exception type.
        /// </summary>
        [DataMember]
        public string ExtendedInformation;

        /// <summary>
        /// Exception.Message
        /// </summary>
        [DataMember]
        public string Message;

        /// <summary>
        /// Stack from throwing location.
        /// </summary>
        [DataMember]
        public string ExceptionStack;

        /// <summary>
        /// Stack from handling location.
        /// </summary>
        [DataMember]
        public string HandlerStack;

        /// <summary>
        /// Inner exception information.
        /// </summary>
        [DataMember]
        public ExceptionLogEntry InnerException;

        /// <summary>
        /// Process id where exception was raised.
        /// </summary>
        [DataMember]
        public int ProcessId;

        /// <summary>
        /// Thread id where exception was raised.
        /// </summary>
        [DataMember]
        public int ThreadId;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ExceptionLogEntry()
        {
        }
    }
}
