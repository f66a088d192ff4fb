/*
 * Holds what came back from a Web API request: the request, status code, reason phrase and
 * response body. It judges success by the status range and can produce a text dump.
 */
using System.Net;

namespace Galdalin.Engagement.BL.WebApi
{
    public class WebApiResult
    {
        private WebApiRequest _Request;
        private HttpStatusCode _HttpStatusCode;
        private string _ReasonPhrase;
        private string _ResponseString;

        public WebApiRequest Request { get => _Request; set => _Request = value; }
        public HttpStatusCode HttpStatusCode { get => _HttpStatusCode; set => _HttpStatusCode = value; }
        public string ReasonPhrase { get => _ReasonPhrase; set => _ReasonPhrase = value; }
        /// <summary>
        /// Virtual, so a derived result can supply or transform the body.
        /// </summary>
        public virtual string ResponseString { get => _ResponseString; set => _ResponseString = value; }

        public bool IsSuccessStatusCode
        {
            get
            {
                // Success means 200 to 299 inclusive, so 204 counts as success and 304 does not.
                return ((int)HttpStatusCode >= 200) && ((int)HttpStatusCode <= 299);
            }
        }

        /// <summary>
        /// Puts one labelled field on each line, joined with the environment's newline.
        /// </summary>
        public override string ToString()
        {
            return string.Join(System.Environment.NewLine,
                        string.Format("HttpStatusCode='{0}", HttpStatusCode),
                        "ReasonPhrase='" + ReasonPhrase,
                        "ResponseString='" + ResponseString);
        }
    }
}
