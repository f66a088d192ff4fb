/*
 * Carries the data for one POST call: the target URL, the body content, an optional bearer token
 * and an optional callback that WebApiHandler runs on the result.
 */
using System;
using System.Net;
using System.Net.Http;

namespace Galdalin.Engagement.BL.WebApi
{
    public class WebApiRequest
    {
        private string webApiUrl;
        private HttpContent requestString;
        private string token;
        private Action<WebApiResult> transformResult;

        public string WebApiUrl
        {
            get { return webApiUrl; }
            set { webApiUrl = value; }
        }

        /// <summary>
        /// String content of HttpWebRequest
        /// </summary>
        public HttpContent Content
        {
            get { return requestString; }
            set { requestString = value; }
        }

        public string Token
        {
            get { return token; }
            set { token = value; }
        }

        /// <summary>
        /// Called with the finished WebApiResult before it is traced and returned, so it can modify
        /// that same object.
        /// </summary>
        public Action<WebApiResult> TransformResult
        {
            get { return transformResult; }
            set { transformResult = value; }
        }
    }
}
