/*
 * Gives pane components a COM-callable command object that forwards drag-drop, risk drill-down,
 * risk button, answer-effect and refresh requests to the Word facade. No class interface is
 * generated, so COM clients reach it only through IDocumentCommands. StandardOleMarshalObject
 * routes cross-apartment calls through standard OLE marshaling.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.VstoFacade;

namespace Galdalin.KnowledgeCoach.Word
{
    /// =====================================================
    /// Galdalin.KnowledgeCoach.Word
    /// =====================================================
    [System.Runtime.InteropServices.ComVisible(true)] //makes the type visible to COM clients
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    internal class WordDocumentCommands : StandardOleMarshalObject, IDocumentCommands
    {
        public FacadeWord Word { get; set; }

        /// <summary>
        /// Returning null gives the object an unlimited remoting lease, so it is not disconnected
        /// while callers still hold it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// The forwarding methods trace exceptions instead of passing them back across COM; only
        /// PaneVisibleChange has no handler.
        /// </summary>
        public void DragDropProgramStep(string draggedItems)
        {
            using (new FunctionTimer())
            {
                try
                {
                    Word.UpdateProgramStepPaneDataFromWorkpaper(draggedItems);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        
        public void RiskDrillDown(
            RiskEventArgs eventArgs)
        {
            using (new FunctionTimer())
            {
                try
                {
                    Word.RiskDrillDown(eventArgs);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void EnableDisableRiskButton(
            bool isEnabled)
        {
            using (new FunctionTimer())
            {
                try
                {
                    Word.EnableDisableRiskButton(isEnabled);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void ViewAnswerEffects()
        {
            try
            {
                Word.GetAnswerEffectInfoExpression();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void RefreshWorkpaperFromAddIns()
        {
            try
            {
                // As in the pane controllers, nothing happens when automatic refresh is on.
                if (!Word.AutomaticRefresh)
                {
                    Word.RefreshWorkpaper(true, true);

                    // If the workpaper does not refresh automatically, suspend the refresh to
                    // avoid a duplicate refresh
                    Word.SuspendRefresh();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void PaneVisibleChange(string title)
        {
            // Only the risks pane is handled, matched trimmed and case-insensitively against
            // "RISKS". When a risk pane controller exists, the risk button is disabled and its
            // risk control reset; other titles are ignored.
            if (title.Trim().ToUpper() == "RISKS")
            {
                if (Word.RiskPaneController != null)
                {
                    Word.EnableDisableRiskButton(false);

                    Word.RiskPaneController.PaneHelper.ResetRiskControl();

                }
            }
        }
    }
}
