/*
 * Runs a delegate and swallows any exception it throws; the function forms return the delegate's
 * result, or the given fallback or default(T) when it throws.
 */
using System;

namespace Galdalin.CommonLibrary
{
    public static class ExceptionDiscard
    {
        public static void Ignore(Action action)
        {
            try { action(); }
            catch { }
        }

        public static T Ignore<T>(Func<T> func)
        {
            return Ignore(func, default);
        }

        public static T Ignore<T>(Func<T> func, T returnIfError)
        {
            try { return func(); }
            catch { return returnIfError; }
        }
    }
}
