/*
 * Holds the base URL given at construction, plus a session token and RSA key info that stay null
 * until set; subclasses supply the authenticate request.
 */
namespace Galdalin.Engagement.BL.WebApi
{
    public abstract class WebApiRequestFactory
    {
        private readonly string _baseUrl;
        /// <summary>
        /// Token and key info are plain mutable fields, written by
        /// WebApiController.AuthenticateSession after a successful authentication.
        /// </summary>
        private string _token;
        private RsaKeyInfo _rsaKeyInfo;

        protected WebApiRequestFactory(string baseUrl)
        {
            _baseUrl = baseUrl;
        }

        protected string BaseUrl
        {
            get { return _baseUrl; }
        }
        
        public string Token
        {
            get { return _token; }
            set { _token = value; }
        }

        public RsaKeyInfo RsaKeyInfo
        {
            get { return _rsaKeyInfo; }
            set { _rsaKeyInfo = value; }
        }

        public abstract WebApiRequest CreateAuthenticateRequest();
    }
}
