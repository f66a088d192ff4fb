/*
 * Reports the outcome of setting up entities: a new instance means failure with empty texts,
 * CreateSucceeded marks success, and CreateFrom turns an exception into a failure carrying its
 * message.
 */
namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    public class SetupEntitiesResults
    {
        bool _succeeded;
        string _errorText;
        string _exceptionText;

        public SetupEntitiesResults()
        {
            Succeeded = false;
            ErrorText = string.Empty;
            ExceptionText = string.Empty;
        }

        public bool Succeeded { get { return _succeeded; } set { _succeeded = value; } }
        public string ErrorText { get { return _errorText; } set { _errorText = value; } }
        public string  ExceptionText{ get { return _exceptionText; } set { _exceptionText = value; } }

        /// <summary>
        /// Only Succeeded is set; ErrorText and ExceptionText keep the empty strings from the
        /// constructor.
        /// </summary>
        public static SetupEntitiesResults CreateSucceeded() { return new SetupEntitiesResults { Succeeded = true }; }

        /// <summary>
        /// ErrorText gets the fixed General Failure label while the exception's own message goes to
        /// ExceptionText.
        /// </summary>
        public static SetupEntitiesResults CreateFrom(System.Exception exception)
        {
            return new SetupEntitiesResults
            {
                Succeeded = false,
                ExceptionText = exception.Message,
                ErrorText = "General Failure",
            };
        }
    }
}
