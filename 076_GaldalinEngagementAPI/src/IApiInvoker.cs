/*
 * Declares how an API call runs under a context, with a value-returning overload and a void
 * overload.
 */
using System;

namespace Galdalin.Engagement.API
{
    internal interface IApiInvoker
    {
        T Invoke<T>(IApiContext apiContext, Func<T> apiCall);

        void Invoke(IApiContext apiContext, Action apiCall);
    }
}
