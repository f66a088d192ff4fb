/*
 * Subscribes a handler to a named event through a wrapper object that holds the event source and
 * the handler's target only by weak references. AddHandler builds a WeakEventHandler and calls
 * Wireup, which uses reflection to add a delegate to the wrapper's WrapperHandler to the event.
 * When the event fires, the wrapper rebuilds a delegate from the stored MethodInfo and the live
 * target and invokes it. If the target has been collected, the wrapper removes itself from the
 * event and disposes. Failures during construction and wiring are logged, not thrown.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Reflection;
using MELRILIX.Infrastructure.GaldalinLogger;

namespace MELRILIX.CommonUIFramework.WeakEvents
{
    ////Subscribes handlers weakly so that the event source does not keep the handler's target alive

    public sealed class CustomWeakEventManager<TEventSource, TEventArgs> where TEventArgs : EventArgs
    {
        /// <summary>
        /// Limitation of the implementation make it impractical to support any signature other than
        /// EventHandler&lt;TEventArgs&gt;
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public static void AddHandler(TEventSource source, string eventName, EventHandler<TEventArgs> handler)
        {
            // The wrapper is not stored or returned. After Wireup it stays reachable only through
            // the delegate that the event source holds.
            var weakHandler = new WeakEventHandler<TEventSource, TEventArgs>(source, eventName, handler);
            weakHandler.Wireup();
        }
    }

    internal class WeakEventHandlerBase
    {
        protected static MethodInfo m_WrapperHandlerInfo;

        static WeakEventHandlerBase()
        {
            // The method is looked up once, by name, as the base's non-public instance method. A
            // delegate bound to a derived instance then dispatches to that instance's override.
            m_WrapperHandlerInfo = typeof(WeakEventHandlerBase).GetMethod("WrapperHandler", BindingFlags.NonPublic | BindingFlags.Instance);
        }

        [DebuggerNonUserCode]
        protected virtual void WrapperHandler(object sender, EventArgs e)
        {
            // This is only reached when a subclass does not override the method.
            throw new NotSupportedException();
        }
    }
    
    internal class WeakEventHandler<TEventSource, TEventArgs> : WeakEventHandlerBase, IDisposable where TEventArgs : EventArgs
    {
        private readonly WeakReference m_targetReference;
        private readonly MethodInfo m_MethodInfo;
        private readonly EventInfo m_eventInfoObject;
        private readonly WeakReference m_wrSource;
        private Delegate m_WrapperDelegate;
        private bool m_setupComplete;
        private bool m_isDisposed;

        [DebuggerNonUserCode]
        public WeakEventHandler(TEventSource source, string eventName, EventHandler<TEventArgs> callback)
        {
            try
            {
                // GetEvent returns null when TEventSource has no public event of that name. The
                // next line then throws into the catch, which leaves m_setupComplete false.
                m_eventInfoObject = typeof(TEventSource).GetEvent(eventName);
                var d = m_eventInfoObject.EventHandlerType;

                m_wrSource = new WeakReference(source);
                // The delegate is built with the event's own handler type so that AddEventHandler
                // accepts it. This works only when the event's parameters can be passed as
                // (object, EventArgs).
                m_WrapperDelegate = Delegate.CreateDelegate(d, this, m_WrapperHandlerInfo);
                m_MethodInfo = callback.Method;
                // Only the target is held weakly. For a static callback Target is null, and
                // Handler still calls it because it checks IsStatic.
                m_targetReference = new WeakReference(callback.Target);
                m_setupComplete = true;
            }
            catch (Exception e)
            {
                GaldalinLogger.LogError("WeakEventHandler", "ctor failed", e);
            }
        }

        public Delegate DelegateHandler
        {
            get
            {
                return m_WrapperDelegate;
            }
        }

        public void Wireup()
        {
            try
            {
                // After a failed construction this throw goes into the catch below, so the failure
                // is logged and not propagated.
                if (!m_setupComplete)
                    throw new InvalidOperationException("WeakEventHandler is not setup");
                
                // If the source has already been collected, nothing is subscribed and no error is
                // logged.
                if (m_wrSource != null && m_wrSource.Target != null && m_WrapperDelegate != null && m_eventInfoObject != null)
                    m_eventInfoObject.AddEventHandler(m_wrSource.Target, m_WrapperDelegate);
            }
            catch (Exception e)
            {
                var s = "Nothing to wireup";
                var t = m_targetReference != null ? m_targetReference.Target : null;
                var eventSource = m_wrSource != null ? m_wrSource.Target : null;
                // The message names the source type, the target and the method only when enough of
                // them is still alive to build it. Otherwise the default text is logged.
                if (eventSource != null && (t != null || (m_MethodInfo != null && m_MethodInfo.IsStatic)))
                    s = string.Format("{0} = {1}.{2}", eventSource.GetType().FullName, t, m_MethodInfo.Name);

                GaldalinLogger.LogError("WeakEventHandler", s, e);
            }
        }

        public void Unwire()
        {
            if (m_isDisposed)
                return;

            // Unlike in Wireup, this exception is not caught and reaches the caller.
            if (!m_setupComplete)
                throw new InvalidOperationException("WeakEventHandler is not setup");

            if (m_wrSource != null && m_wrSource.Target != null && m_WrapperDelegate != null && m_eventInfoObject != null)
                m_eventInfoObject.RemoveEventHandler(m_wrSource.Target, m_WrapperDelegate);
        }

        [DebuggerNonUserCode]
        protected override void WrapperHandler(object sender, EventArgs e)
        {
            // The cast yields null when the raised arguments are not TEventArgs, and the callback
            // then receives null.
            Handler(sender, e as TEventArgs);
        }

        [DebuggerNonUserCode]
        private void Handler(object sender, TEventArgs e)
        {
            var target = m_targetReference.Target;
            if (target != null || m_MethodInfo.IsStatic)
            {
                // A new delegate is created on every raise from the stored method and the current
                // target. Passing true makes a binding mismatch throw.
                var action = (Action<object, TEventArgs>)Delegate.CreateDelegate(typeof(Action<object, TEventArgs>), target, m_MethodInfo, true);

                if (action != null)
                {
                    action(sender, e);
                }
            }
            else
            {
                // target or event source was reclaimed.  Disconnect and cleanup
                Unwire();
                // This comes after Unwire because Dispose clears the wrapper delegate that Unwire
                // needs in order to remove the subscription.
                Dispose();
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~WeakEventHandler()
        {
            // The finalizer can only run after the event source no longer holds the wrapper
            // delegate.
            Dispose(false);
        }

        private void Dispose(bool bManaged)
        {
            if (m_isDisposed)
                return;
            m_isDisposed = true;
            
            // Cleanup references here
            m_WrapperDelegate = null;
            // Once this is false, a later Wireup logs instead of subscribing, and Unwire already
            // returns early on m_isDisposed.
            m_setupComplete = false;
        }
    }
}
