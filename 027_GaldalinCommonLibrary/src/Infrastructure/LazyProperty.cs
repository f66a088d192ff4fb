/*
 * Caches the result of a factory delegate that is supplied on each Get call. The first successful
 * call stores the value, and later calls return it until Reset clears the flag. Exceptions are
 * traced and replaced by a fallback value.
 */
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary.Infrastructure
{
    public class LazyProperty<T>
    {
        protected T Value;
        [System.Diagnostics.DebuggerNonUserCode]
        public LazyProperty() { try { } catch (Exception ex) { throw; } }
        private bool _initialized;
        public bool Initialized { get { try { return _initialized; } catch (Exception ex) { throw; } } protected set { try { _initialized = value; } catch (Exception ex) { throw; } } }

        private void InitializeOnDemand(Func<T> func)
        {
            try
            {
                if (!Initialized)
                {
                    // If func throws, Initialized stays false, so the next Get calls func again.
                    Value = func();
                    Initialized = true;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public T Get(Func<T> func, T valueIfError = default(T))
        {
            try
            {
                return Get(func, null, valueIfError);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// After the value is obtained or taken from the cache, dontCacheCondition can reject it.
        /// Rejection drops the cache and returns valueIfError. For example, with v =&gt; v == null
        /// and a factory that returns null, each call returns valueIfError and retries later.
        /// </summary>
        public T Get(Func<T> func, Func<T, bool> dontCacheCondition, T valueIfError)
        {
            try
            {
                try
                {
                    if (!Initialized)
                        InitializeOnDemand(func);

                    if (null != dontCacheCondition && dontCacheCondition(Value))
                    {
                        // Reset clears only the flag; Value keeps the old object until the next
                        // load overwrites it.
                        Reset();
                        return valueIfError;
                    }

                    return Value;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return valueIfError;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        public void Reset()
        {
            try
            {
                Initialized = false;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
