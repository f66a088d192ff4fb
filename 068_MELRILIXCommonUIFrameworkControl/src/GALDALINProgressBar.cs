/*
 * Extends ProgressBar with a type-selection dependency property and a progress setter for the
 * IPFXProgressBarManager interface. UpdateProgress queues each value onto the control's
 * dispatcher, so callers off the UI thread can report progress. Dispose clears command bindings,
 * resources and style.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Melrilix.Galdalin.ResourceLibrary;

namespace MELRILIX.CommonUIFramework.Controls
{
    public class GALDALINProgressBar : ProgressBar, IPFXProgressBarManager, IDisposable
    {
        #region Public

        #region Enumerator

        /// <summary>
        /// The values only select a mode through GALDALINProgressBarType; nothing here branches on
        /// them, so their visual effect rests with the style.
        /// </summary>
        public enum GALDALINProgressBarTypes
        {
            ModelDeterminate,
            ModelDeterminateWithStop,
            ModelDeterminateWithAnimation,
            ModelessDeterminate,
            ModelIndeterminate,
            ModelessIndeterminate
        }

        #endregion Enumerator

        #region Construction

        static GALDALINProgressBar()
        {
            // The default style comes from a theme keyed by GALDALINProgressBar.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINProgressBar), new FrameworkPropertyMetadata(typeof(GALDALINProgressBar)));
        }

        public GALDALINProgressBar()
        {

        }

        #endregion Construction

        #region Properties

        /// <summary>
        /// Identifies the GALDALINProgressBarType dependency property.
        /// </summary>
        public static readonly DependencyProperty ProgressBarTypeProperty =
            DependencyProperty.Register("GALDALINProgressBarType", typeof(GALDALINProgressBarTypes), typeof(GALDALINProgressBar),
                new FrameworkPropertyMetadata(GALDALINProgressBarTypes.ModelDeterminate));

        /// <summary>
        /// Backed by ProgressBarTypeProperty, which is registered under the name
        /// GALDALINProgressBarType with ModelDeterminate as its default.
        /// </summary>
        public GALDALINProgressBarTypes GALDALINProgressBarType
        {
            get { return (GALDALINProgressBarTypes)GetValue(ProgressBarTypeProperty); }
            set { SetValue(ProgressBarTypeProperty, value); }
        }

        #endregion Properties

        #region Overridden Functions

        /// <summary>
        /// ApplyTemplate override
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        #endregion Overridden Functions

        #region IPFXProgressBarManager Members

        /// <summary>
        /// Update Value
        /// </summary>
        public void UpdateProgress(Double progress)
        {
            // BeginInvoke returns at once and runs at Background priority, so the value lands
            // after pending higher-priority work; successive calls apply in call order, and the
            // last one queued wins.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(delegate(object state)
            {
                // ProgressBar coerces Value into the Minimum to Maximum range, so 150 with a
                // Maximum of 100 shows as 100.
                SetValue(ProgressBar.ValueProperty, progress);
            }), null);
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Release the resources held by the control
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit Dispose path clears; progress updates already queued can still run
            // afterwards.
            if (disposing)
            {
                this.CommandBindings.Clear();
                this.Resources.MergedDictionaries.Clear();
                this.Resources.Clear();
                this.Style = null;

            }
        }
        #endregion IDisposable


        #endregion Public

    }
}
