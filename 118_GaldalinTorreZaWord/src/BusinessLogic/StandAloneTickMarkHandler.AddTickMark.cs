using System;
using Microsoft.Office.Core;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TickMarkModel;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    public partial class StandAloneTickMarkHandler
    {
        /// <summary>
        /// A tick mark added to the data gets its button at the end of the tick mark toolbar (its name as caption, its
        /// description as tip), kept in the button list; a click inserts the tick mark of the button's position. Not
        /// in the tree (011's Excel port has the same toolbar).
        /// </summary>
        private void AddTickMark(TickMarkData tickData)
        {
            using (FunctionTimer tracer = new FunctionTimer((uint)TraceLevels.Level3))
            {
                try
                {
                    if (m_TickMarkToolBar == null)
                        return;
                    CommandBarButton button = (CommandBarButton)m_TickMarkToolBar.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
                    button.Style = MsoButtonStyle.msoButtonCaption;
                    button.Caption = tickData.Name;
                    button.TooltipText = tickData.Description;
                    button.Click += new _CommandBarButtonEvents_ClickEventHandler(tickMarkControl_Click);
                    m_TickMarkButtonList.Add(button);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
    }
}
