/*
 * Holds the code and message parsed from a licensing service's JSON error body.
 */
using System.Runtime.Serialization;

namespace WKIAM.Util
{
    public class ApiResponse
    {
        [DataMember(Name = "code")]
        public string Code { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }
    }
}
