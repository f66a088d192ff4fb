/*
 * A view model that holds one on/off status for a trial balance entity in a form, together with
 * the entity's display fields. The constructor copies the entity's DynaLinkStatus into both the
 * current and the original status, so HasChanged can later report whether the user toggled it.
 * Setting Status raises change notices for Status and ImageHtml, and ImageHtml wraps the image
 * name chosen by status in an image markup tag. The enabled and disabled image names come from
 * write-only setters, so callers set them before reading ImageName or ImageHtml. Every member
 * passes any exception to a trace handler and then rethrows it.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure.Enums;
using System.ComponentModel;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Aspects;
using PostSharp.ImplementationDetails_50d6beb3;

#endregion

namespace Galdalin.TrialBalance.BL.Models.QuickLinkActivate
{
    public class QuickLinkActivateUpdatesViewModel : INotifyPropertyChanged
    {
        #region Private Fields

        #region TrialBalance Entity Fields

        /// <summary>
        /// Entity whose DynaLinkStatus seeds the status; the shown code reads it only in the
        /// constructor.
        /// </summary>
        private ITrialBalanceEntity _tbEntity;

        #endregion TrialBalance Entity Fields

        #region Form Binding Fields

        /// <summary>
        /// Backing delegate for PropertyChanged; the add and remove accessors change it with
        /// compare-and-swap loops instead of a lock.
        /// </summary>
        private PropertyChangedEventHandler propertyChangedEvent;
        private string trialBalanceGuid;
        /// <summary>
        /// Current status; HasChanged compares it with _originalStatus, and ImageName uses it to
        /// choose between the two image names.
        /// </summary>
        private bool _status;
        private TrialBalanceType trialBalanceType;
        private int reserved;
        private string binderGuid;
        private string trialBalanceIndex;
        private string trialBalanceName;
        private object image;

        #endregion Form Binding Fields

        #region Other fields

        /// <summary>
        /// Stays null until DisabledImageName is set, so ImageName returns null for a false status
        /// before then.
        /// </summary>
        private string _disabledImageName;
        private string _enabledImageName;

        /// <summary>
        /// Readonly snapshot taken at construction, so HasChanged always compares against the
        /// entity's value at that moment; toggling Status twice brings HasChanged back to false.
        /// </summary>
        private readonly bool _originalStatus;

        #endregion Other fields

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// A null tbEntity throws NullReferenceException when DynaLinkStatus is read; that
        /// exception is traced and rethrown like any other.
        /// </summary>
        public QuickLinkActivateUpdatesViewModel(ITrialBalanceEntity tbEntity)
        {
            try
            {
                // The entity is stored before its status is read, and _originalStatus copies
                // _status rather than reading the entity again, so the two start equal.
                _tbEntity = tbEntity;
                _status = _tbEntity.DynaLinkStatus;
                _originalStatus = _status;
            }
            catch (Exception _ex)
            {
                // Builds execution arguments with no instance or method arguments, attaches the
                // exception and hands it to this member's own trace handler; the bare throw keeps
                // the original stack trace.
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = _ex;
                TraceAspects3814To3839.ExceptionTrace3814.OnException(eventArgs);
                throw;
            }
        }

        #endregion

        #region INotifyPropertyChanged implementation

        /// <summary>
        /// Custom accessors replace the compiler-made event so that subscribe and unsubscribe
        /// change the backing field atomically.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                try
                {
                   var handler = this.propertyChangedEvent;
                   PropertyChangedEventHandler oldHandler;
                   // Retries until CompareExchange installs the combined delegate over an
                   // unchanged field; if another thread subscribed first, the returned value
                   // differs from oldHandler and the loop combines onto the newer list, so neither
                   // subscriber is lost.
                   do
                   {
                       oldHandler = handler;
                       // Combining with a null current list gives just the new handler, so the
                       // first subscribe needs no special case.
                       var newHandler = (PropertyChangedEventHandler)Delegate.Combine(oldHandler, value);
                       handler = System.Threading.Interlocked.CompareExchange(
                           ref this.propertyChangedEvent, newHandler, oldHandler);
                   } while (handler != oldHandler);
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3815.OnException(eventArgs);
                    throw;
                }
            }
            remove
            {
                try
                {
                   var handler = this.propertyChangedEvent;
                   PropertyChangedEventHandler oldHandler;
                   do
                   {
                       oldHandler = handler;
                       // Delegate.Remove drops the last matching entry, returns the list unchanged
                       // when the handler is absent, and returns null when the only handler is
                       // removed.
                       var newHandler = (PropertyChangedEventHandler)Delegate.Remove(oldHandler, value);
                       handler = System.Threading.Interlocked.CompareExchange(
                           ref this.propertyChangedEvent, newHandler, oldHandler);
                   } while (handler != oldHandler);
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3816.OnException(eventArgs);
                    throw;
                }
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            try
            {
               // Copies the field first so that a concurrent unsubscribe cannot set it to null
               // between the check and the call.
               var handler = this.propertyChangedEvent;
               if (handler != null)
               {
                   // An exception thrown by a subscriber reaches the catch below and then
                   // propagates out of the setter that raised the notice.
                   handler(this, new PropertyChangedEventArgs(propertyName));
               }
            }
            catch (Exception _ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = _ex;
                TraceAspects3814To3839.ExceptionTrace3817.OnException(eventArgs);
                throw;
            }
        }

        #endregion

        #region Form properties

        /// <summary>
        /// Plain storage with no change notice; TrialBalanceType, Reserved, BinderGuid and Image
        /// follow the same pattern.
        /// </summary>
        public string TrialBalanceGuid
        {
            get
            {
                try
                {
                    return trialBalanceGuid;
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3818.OnException(eventArgs);
                    throw;
                }
           
            }
            set
            {
                try
                {
                    trialBalanceGuid = value;
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3819.OnException(eventArgs);
                    throw;
                }
           
            }
        }

        /// <summary>
        /// Bound status toggle; only this setter raises PropertyChanged in the class.
        /// </summary>
        public bool Status
        {
            get
            {
                try
                {
                    return _status;
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3820.OnException(eventArgs);
                    throw;
                }
           
            }
            set
            {
                try
                {
                   // Raises notices only on a real change, so assigning the same value raises
                   // nothing; ImageHtml is announced too because its text depends on _status
                   // through ImageName.
                   if (_status != value)
                   {
                       _status = value;
                       OnPropertyChanged("Status");
                       OnPropertyChanged("ImageHtml");
                   }
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3821.OnException(eventArgs);
                    throw;
                }
            }
        }

        public string ImageHtml
        {
            get
            {
                try
                {
                    // For example, status true and EnabledImageName "on" give "<image=on
                    // size=16,16 align=top>"; a null name formats as empty, giving "<image=
                    // size=16,16 align=top>".
                    return string.Format("<image={0} size=16,16 align=top>", ImageName);
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3822.OnException(eventArgs);
                    throw;
                }
            }
        }

        public string TrialBalanceDisplayName
        {
            get
            {
                try
                {
                    // Index "3" and name "Cash" give "3 Cash"; a null or empty index gives just
                    // "Cash"; an index of a single space is not empty and gives "  Cash" with two
                    // spaces; if the name is null as well, the result is an empty string.
                    return string.Format("{0}",
                        string.IsNullOrEmpty(TrialBalanceIndex) ? TrialBalanceName : string.Concat(TrialBalanceIndex, " ", TrialBalanceName));
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3823.OnException(eventArgs);
                    throw;
                }
            }
        }

        /// <summary>
        /// Stored type of the trial balance; nothing in this class reads it.
        /// </summary>
        public TrialBalanceType TrialBalanceType
        {
            get
            {
                try
                {
                    return trialBalanceType;
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3824.OnException(eventArgs);
                    throw;
                }
           
            }
            set
            {
                try
                {
                    trialBalanceType = value;
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3825.OnException(eventArgs);
                    throw;
                }
           
            }
        }

        /// <summary>
        /// Stored integer passed through unchanged; it takes no part in any derived value here.
        /// </summary>
        public int Reserved
        {
            get
            {
                try
                {
                    return reserved;
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3826.OnException(eventArgs);
                    throw;
                }
           
            }
            set
            {
                try
                {
                    reserved = value;
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3827.OnException(eventArgs);
                    throw;
                }
           
            }
        }

        /// <summary>
        /// Stored identifier; no other member of the class reads it.
        /// </summary>
        public string BinderGuid
        {
            get
            {
                try
                {
                    return binderGuid;
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3828.OnException(eventArgs);
                    throw;
                }
           
            }
            set
            {
                try
                {
                    binderGuid = value;
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3829.OnException(eventArgs);
                    throw;
                }
           
            }
        }

        /// <summary>
        /// Setting the index changes TrialBalanceDisplayName but raises no notice, so bindings to
        /// the display name see the new text only when they read it again.
        /// </summary>
        public string TrialBalanceIndex
        {
            set
            {
                try
                {
                    trialBalanceIndex = value;
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3830.OnException(eventArgs);
                    throw;
                }
           
            }
            get
            {
                try
                {
                    return trialBalanceIndex;
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3831.OnException(eventArgs);
                    throw;
                }
           
            }
        }

        /// <summary>
        /// Name used by TrialBalanceDisplayName after the optional index; like the index, it raises
        /// no notice.
        /// </summary>
        public string TrialBalanceName
        {
            set
            {
                try
                {
                    trialBalanceName = value;
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3832.OnException(eventArgs);
                    throw;
                }
           
            }
            get
            {
                try
                {
                    return trialBalanceName;
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3833.OnException(eventArgs);
                    throw;
                }
           
            }
        }

        /// <summary>
        /// Image object stored as set; ImageHtml and ImageName ignore it and work from the image
        /// name strings.
        /// </summary>
        public object Image
        {
            get
            {
                try
                {
                    return image;
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3834.OnException(eventArgs);
                    throw;
                }
           
            }
            set
            {
                try
                {
                    image = value;
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3835.OnException(eventArgs);
                    throw;
                }
           
            }
        }

        /// <summary>
        /// Reads _status directly, so it follows the latest value from the Status setter; no notice
        /// is raised for this property itself.
        /// </summary>
        public string ImageName
        {
            get
            {
                try
                {
                    return _status ? _enabledImageName : _disabledImageName;
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3836.OnException(eventArgs);
                    throw;
                }
            }
        }

        /// <summary>
        /// True only while the current status differs from the value read at construction.
        /// </summary>
        public bool HasChanged
        {
            get
            {
                try
                {
                    return _status != _originalStatus;
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3837.OnException(eventArgs);
                    throw;
                }
            }
        }

        /// <summary>
        /// Write-only; set it before ImageName or ImageHtml is read for a false status, or those
        /// return null and an empty image name.
        /// </summary>
        public string DisabledImageName
        {
            set
            {
                try
                {
                    _disabledImageName = value;
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3838.OnException(eventArgs);
                    throw;
                }
            }
        }

        /// <summary>
        /// Write-only counterpart used when the status is true; changing it raises no notice, so a
        /// bound ImageHtml keeps its old text until Status changes.
        /// </summary>
        public string EnabledImageName
        {
            set
            {
                try
                {
                   _enabledImageName = value;
                }
                catch (Exception _ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = _ex;
                    TraceAspects3814To3839.ExceptionTrace3839.OnException(eventArgs);
                    throw;
                }
           
            }
        }

        #endregion

    }
}
