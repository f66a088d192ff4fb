/*
 * Collects the results and exceptions of a series of Web API calls. It reports failure if any
 * exception was recorded or any result has a non-success status.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.Engagement.BL.WebApi
{
    public class WebApiSequenceResult : IHasFailure
    {
        private readonly List<WebApiResult> webApiResults = new List<WebApiResult>();
        private readonly List<Exception> exceptions = new List<Exception>();
        private readonly List<string> errorMessages = new List<string>();

        public List<WebApiResult> WebApiResults => webApiResults;

        public List<Exception> Exceptions => exceptions;

        public List<string> ErrorMessages => errorMessages;

        /// <summary>
        /// Builds a new list on each read, in this order: stored messages, then each exception
        /// chain, then details of every failed call.
        /// </summary>
        public List<string> AllErrorMessages
        {
            get
            {
                var messages = new List<string>(ErrorMessages);

                foreach (var exception in Exceptions)
                {
                    for (var ex = exception; ex != null; ex = ex.InnerException)
                    {
                        // The type check is exact. A chain A → AggregateException → B yields
                        // messages for A and B only, and subclasses of AggregateException are not
                        // skipped.
                        if (ex.GetType() == typeof(AggregateException)) continue;
                        messages.Add(FormatException(ex));
                    }
                }

                foreach (var result in WebApiResults.Where(r => !r.IsSuccessStatusCode))
                {
                    messages.Add($"Status code {Convert.ToInt32(result.HttpStatusCode)}: {result.ReasonPhrase}");

                    // A body starting with "<!DOCTYPE" is treated as an HTML page and left out.
                    // Any other non-empty body is added as it is.
                    if (!string.IsNullOrEmpty(result.ResponseString) && !result.ResponseString.StartsWith("<!DOCTYPE"))
                    {
                        messages.Add(result.ResponseString);
                    }

                    if (!string.IsNullOrEmpty(result.Request.WebApiUrl))
                    {
                        messages.Add(result.Request.WebApiUrl);
                    }
                }

                return messages;
            }
        }

        public static string FormatException(Exception ex)
        {
            return ex.Message;
        }

        public bool HasFailure => Exceptions.Any() || WebApiResults.Any(r => !r.IsSuccessStatusCode);
    }
}
