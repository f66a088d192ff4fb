/*
 * Outcome of one check: installed and valid flags, a message, and two untyped extra values for
 * callers.
 */
namespace ApplicationChecker.Models
{
    public class IsValidResponseModel : IIsValidResponseModel
    {
        public bool IsInstalled { get; set; }
        public bool IsValid { get; set; }
        public string Message { get; set; }
        public object AdditionalInformation1 { get; set; }
        public object AdditionalInformation2 { get; set; }
    }
}
