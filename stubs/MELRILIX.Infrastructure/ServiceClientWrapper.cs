// Stands in for MELRILIX.Infrastructure.ServiceModel.Factories (the maker's infrastructure library), as the portal
// SDK (082) calls it: runs a service call again when the channel fails on the way (communication error or
// timeout, not a fault the service sent back), up to three tries in all.
using System;
using System.ServiceModel;

namespace MELRILIX.Infrastructure.ServiceModel.Factories
{
    public static class ServiceClientWrapper
    {
        private const int Tries = 3;

        /// <summary>Runs <paramref name="code"/>; <paramref name="retrying"/>, when given, hears each failure retried.</summary>
        public static TResult UseServiceRetry<TResult>(Func<TResult> code, Action<Exception> retrying)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    return code();
                }
                catch (Exception ex) when (attempt < Tries && !(ex is FaultException) && (ex is CommunicationException || ex is TimeoutException))
                {
                    if (retrying != null)
                    {
                        retrying(ex);
                    }
                }
            }
        }
    }
}
