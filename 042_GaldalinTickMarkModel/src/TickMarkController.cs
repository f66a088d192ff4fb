/*
 * Keeps one tick mark data list and opens the modal definition dialog over it. The dialog gets
 * this controller and reads and writes the list through Data, whose getter creates an empty list
 * if none was given. The dialog's help event comes back through TickMarkUIDefn_OnDisplayHelp to
 * the virtual DisplayHelp, which does nothing here, so a derived controller overrides it to show
 * help. Each traced method disposes its FunctionTimer in a finally block and logs exceptions
 * instead of throwing them.
 */
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TickMarkModel
{
    /// <summary>
    /// Controller class for the tickMark.
    /// </summary>
    public class TickMarkController
    {
        #region Member variable declaration.
        /// <summary>
        /// Shared with the dialog; it stays null until the constructor, the setter or the first
        /// read of Data gives it a value.
        /// </summary>
        private TickMarkDataList m_TickMarkDataList;
        private TickmarkDefinationUI m_TickMarkUIDefn;
        #endregion

        #region Constructor.
        /// <summary>
        ///  Default Constructor.
        /// </summary>
        public TickMarkController()
        {
        }

        /// <summary>
        /// This constructor initializes the object with tickMarkDataList.
        /// </summary>
        /// <param name="tickMarkDataList"> Instance of the tickMarkDataList.</param>
        public TickMarkController(TickMarkDataList tickMarkDataList)
        {
            // A null argument is kept as is and replaced by a new list on the first read of Data.
            m_TickMarkDataList = tickMarkDataList;
        }

        #endregion

        #region Public Properties.
        /// <summary>
        /// Gets or sets the tick mark data list, creating it on first use.
        /// </summary>
        public TickMarkDataList Data
        {
            get
            {
                FunctionTimer functionTracer = new FunctionTimer(3u);

                try
                {
                    // Created once, so repeated reads, and every dialog opened later, work on the
                    // same list.
                    if (m_TickMarkDataList == null)
                    {
                        m_TickMarkDataList = new TickMarkDataList();
                    }

                    return m_TickMarkDataList;
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                    // A failure is only logged, so callers get null and not an exception.
                    return null;
                }
                finally
                {
                    if (functionTracer != null)
                    {
                        functionTracer.Dispose();
                    }
                }
            }
            set
            {
                this.m_TickMarkDataList = value;
            }
        }

        /// <summary>
        /// This property holds the UI object onject for this data
        /// </summary>
        public TickmarkDefinationUI UI
        {
            get
            {
                return m_TickMarkUIDefn;
            }
            set
            {
                m_TickMarkUIDefn = value;
            }
        }

        #endregion

        /// <summary>
        /// Display the tick mark UI.
        /// </summary>
        public void ShowUI()
        {
            FunctionTimer functionTracer = new FunctionTimer(3u);

            try
            {
                // The dialog receives this controller, so its grid edits go to this same Data
                // list.
                TickmarkDefinationUI tempTickMarkDefnUI = new TickmarkDefinationUI(this);

                tempTickMarkDefnUI.OnDisplayHelp += new EventDisplayHelp(TickMarkUIDefn_OnDisplayHelp);

                // ShowDialog blocks until the form closes, and the form's closing handler has then
                // validated and saved the data.
                tempTickMarkDefnUI.ShowDialog();
                tempTickMarkDefnUI.Dispose();
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);

            }
            finally
            {
                if (functionTracer != null)
                {
                    functionTracer.Dispose();
                }
            }
        }

        /// <summary>
        /// Forwards the dialog's help request to DisplayHelp and logs any exception an override
        /// throws.
        /// </summary>
        private void TickMarkUIDefn_OnDisplayHelp()
        {
            FunctionTimer functionTracer = new FunctionTimer(3u);

            try
            {
                DisplayHelp();
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            finally
            {
                if (functionTracer != null)
                {
                    functionTracer.Dispose();
                }
            }
        }

        /// <summary>
        /// Display help.
        /// </summary>
        protected virtual void DisplayHelp()
        {
        }
    }
}
