/*
 * Shows a fixed, closeless progress dialog while diagnostic rules run over a binder's workpapers.
 * The constructor builds one status message per workpaper and starts a PreLoadDSData load whose
 * completion callback is LoadComplete. It also starts a WaitProcessComplete helper whose update
 * event calls WaitProcessCompleteUpdate. Each update shows the next message in rotation and
 * advances the bar, whose maximum is the message count. Both callbacks marshal onto the UI thread
 * with BeginInvoke, and LoadComplete stops both helpers before closing the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.DataObjects;

namespace Galdalin.KnowledgeCoach.Services.DiagnosticUI
{
    public partial class LoadAllWorkpaperDS : Form
    {
        /// <summary>
        /// The initial value is overwritten with the message count in the constructor.
        /// </summary>
        private int m_cycleCount = 6;
        private PreLoadDSData m_threadLoad = null;
        private WaitProcessComplete m_threadWaitProcessComplete = null;

        private List<string> m_cycleMessage = null;
        /// <summary>
        /// Index of the message the next update will show, wrapping back to zero after the last.
        /// </summary>
        private int m_cycleIndex = 0;

        public LoadAllWorkpaperDS(string binderid, string bindername, string binderpath, string licenseXML, List<SelectOption> lstwp)
        {
            try
            {
                InitializeComponent();
                m_cycleMessage = new List<string>();
                SelectOption optionWarp = null;
                // Any item whose trimmed, upper-cased name starts with KBA-901 is held back so its
                // message comes last; if several match, only the last one seen is added.
                foreach (var item in lstwp)
                {
                    if (!item.Name.Trim().ToUpper().StartsWith("KBA-901"))
                        m_cycleMessage.Add("Running rules for " + item.Name);
                    else
                        optionWarp = item;
                }
                if (optionWarp != null)
                    m_cycleMessage.Add("Running rules for " + optionWarp.Name);

                // An empty workpaper list fails at the indexer on the next line, and the exception
                // is traced and rethrown.
                m_cycleCount = m_cycleMessage.Count();
                m_cycleIndex = 0;
                label_message.Text = m_cycleMessage[m_cycleIndex];
                // Message 0 is already showing, so the first timer tick moves on to the next message.
                m_cycleIndex = (m_cycleIndex + 1) % m_cycleCount;

                this.Text = ResourceHelper.GetMessageCaption();
                label_1.Text = ResourceHelper.GetString("DSV_ProgressBarLabel");

                StartLoadCheckAndWaitForOpenBinder(binderid, bindername, binderpath, licenseXML, m_cycleMessage.Count);

                // Spreads the estimated total over the messages, for example 180 seconds across 6
                // messages gives 30 seconds each; a 3-second estimate across 6 messages would
                // round down to 0, so it becomes 1.
                int secs = GetTotalEstimateTimeForBinderOpen() / m_cycleMessage.Count;
                if (secs == 0)
                    secs = 1;
                StartWaitProcessComplete(secs);
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }

        private int GetTotalEstimateTimeForBinderOpen()
        {
            try
            {
                // Reads the estimate in seconds from the registry, falling back to 180 when the
                // value is absent or not an integer.
                return CommonFunctions.GetIntSafely(RegistryHelper.GetStringSafely
                    (RegKeys.HKLM_WM, "estimatetimeforbinderopen", "180"), 180);
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            return 180;
        }

        private void StartLoadCheckAndWaitForOpenBinder(string binderid, string bindername, string binderpath, string licenseXML, int totalCount)
        {
            m_threadLoad = null;
            m_threadLoad = new PreLoadDSData();
            m_threadLoad.LoadCheckAndWaitForOpenBinder(binderid, bindername, binderpath, licenseXML);
            m_threadLoad._preLoadComplete = new PreLoadDSData.PreLoadComplete(LoadComplete);
            // The bar's maximum is the message count and it starts at 1, so it fills one step per
            // message shown.
            ShowProgressBar(totalCount);
        }

        private void ShowProgressBar(int maximum)
        {
            progressBar.Visible = true;
            progressBar.Maximum = maximum;
            progressBar.Step = 1;
            progressBar.Value = 1;
        }

        public void LoadComplete()
        {
            try
            {
                // BeginInvoke needs a window handle, so a completion that arrives before the form
                // has one is ignored.
                if (!IsHandleCreated) return;
                BeginInvoke((MethodInvoker)delegate
               {
                   if (m_threadLoad != null)
                   {
                       m_threadLoad.ProcessComplete();
                       // Nulling both helpers makes any update already queued by BeginInvoke skip
                       // its work instead of touching a closing form.
                       m_threadLoad = null;
                   }
                   if (m_threadWaitProcessComplete != null)
                   {
                       m_threadWaitProcessComplete.ProcessComplete();
                       m_threadWaitProcessComplete = null;
                   }
                   this.Close();
               });
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        private void StartWaitProcessComplete(int seconds)
        {
            m_threadWaitProcessComplete = null;
            m_threadWaitProcessComplete = new WaitProcessComplete();
            m_threadWaitProcessComplete.Load(seconds);
            m_threadWaitProcessComplete._waitUpdate += new WaitProcessComplete.WaitUpdate(WaitProcessCompleteUpdate);
        }

        private void WaitProcessCompleteUpdate()
        {
            if (!IsHandleCreated) return;
            BeginInvoke((MethodInvoker)delegate
           {
               if (m_threadWaitProcessComplete != null && m_threadLoad != null)
               {
                   label_message.Text = m_cycleMessage[m_cycleIndex];
                   // Wraps the index: with 3 messages it goes 0, 1, 2, 0.
                   if (m_cycleIndex == m_cycleCount - 1)
                       m_cycleIndex = 0;
                   else
                       m_cycleIndex += 1;

                   // Caps the bar so updates after the last step leave it full rather than going
                   // past Maximum.
                   if (progressBar.Value < progressBar.Maximum)
                   {
                       progressBar.Value = progressBar.Value + 1;
                   }
               }
           });
        }

        private void LoadAllWorkpaperDS_Load(object sender, EventArgs e)
        {

        }
    }

    public enum DiagSummaryRefreshAction
    {
        RefreshDiagnostics = 0,
        RefreshBinder = 1,
        RefreshTab = 2,
        RefreshWaitInsertWp = 3,
        RefreshWorkpaper = 4,
        RefreshWorkpaperAfterSync = 5,
        RefreshWorkpaperAfterDelete = 6,
        RefreshWaitSync = 7,
        CloseSummary = 8
    }

    public enum DiagSummaryMenuAction
    {
        MenuDelete = 0,
        MenuInsert = 1
    }
}
