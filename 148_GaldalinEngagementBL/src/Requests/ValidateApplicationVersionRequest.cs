/*
 * Carries the name of the remote machine whose application versions are compared with the local
 * ones, together with the outcome that ValidateApplicationVersionRequestHandler writes back.
 */
namespace Galdalin.Engagement.BL.Requests
{
    public class ValidateApplicationVersionRequest
    {
        private string _remoteMachineName;
        private RequestResult _result;
        
        public string RemoteMachineName
        {
            get { return _remoteMachineName; }
            set { _remoteMachineName = value; }
        }

        public RequestResult Result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Success is true when every application's versions are mutually supported, or when the
        /// remote name matches the local machine.
        /// </summary>
        public class RequestResult
        {
            private bool _success;
            
            public bool Success
            {
                get { return _success; }
                set { _success = value; }
            }
        }
    }
}
