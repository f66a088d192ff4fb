/*
 * Caches the first successful result of a supplied delegate and returns it on later Get calls;
 * Reset or a caller's don't-cache condition makes the delegate run again on the next call.
 */
using System;
using System.Diagnostics;
using JetBrains.Annotations;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Infrastructure {

    public class LazyProperty<T> {
        protected T Value;
        private bool _initialized;

        [DebuggerNonUserCode]
        public LazyProperty() {
        }

        public bool Initialized {
            get { return _initialized; }
            protected set { _initialized = value; }
        }

        /// <summary>
        /// The flag is set only after func returns, so if func throws, nothing is marked as cached
        /// and the next call retries.
        /// </summary>
        private T InitializeOnDemand(Func<T> func) {
            if (!Initialized) {
                Value = func();
                Initialized = true;
            }
            return Value; ;
        }

        public T Get(Func<T> func, T valueIfError) {
            return Get(func, null, valueIfError);
        }

        public T Get([InstantHandle] Func<T> func, Func<T, bool> dontCacheCondition, T valueIfError) {
            try {
                if (!Initialized) {
                    InitializeOnDemand(func);
                }


                if (null != dontCacheCondition) {
                    // if the value meets the don't-cache condition, reset the cache and return the stub value
                    if (dontCacheCondition(Value)) {
                        Reset();
                        return valueIfError;
                    }
                }

                return Value;
            }
            catch (Exception e) {
                // Any exception from the delegate or the condition is traced and swallowed, and
                // the fallback value is returned instead.
                GaldalinTrace.WriteException(e);
            }

            return valueIfError;
        }

        public void Reset() {
            Initialized = false;
        }

    }

}
