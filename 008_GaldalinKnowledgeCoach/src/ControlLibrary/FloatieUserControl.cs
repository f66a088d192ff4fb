/*
 * Builds a vertical stack of option controls from OptionList through FloatieControlsFactory and
 * keeps each option's IsSelected flag in step with the user's clicks. Assigning OptionList runs
 * PopulateFloatie at once, so OptionControlType, RecommendedAnswer, the identifiers and
 * ParentFlotieControl must be set before it. Children report changes through OnUpdateFloatieData.
 * For types other than check box, the other options are cleared and UserControlValueSelected
 * fires, which FloatieUI turns into a commit. RefreshOptionData appends one option supplied later,
 * and item notifications are forwarded through OnUpdateSelectedFlotieItem.
 */
#region using directives

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

#endregion


namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    public partial class FloatieUserControl : UserControl
    {
        /// <summary>
        /// Chooses the kind of child control the factory builds; CheckBox alone keeps several
        /// options selected.
        /// </summary>
        public ControlType OptionControlType;

        /// <summary>
        /// Passed to the factory with the option list when the controls are built.
        /// </summary>
        public string RecommendedAnswer;
        private const string RecommendedText = " (Recommended)";
        public string WorkpaperInstanceId { get; set; }
        public string BinderId { get; set; }
        public string TitleId { get; set; }
        public string TableId { get; set; }
        public string RowId { get; set; }
        public string CellId { get; set; }

        /// <summary>
        /// Based on the key pressed we need to update the control so saving it to a property.
        /// </summary>
        public Keys SelectedKey { get; set; }

        public event EventHandler UserControlValueSelected;
        public event UpdateSelectedFlotieItem OnUpdateSelectedFlotieItem;

        /// <summary>
        /// Handed to each child; FlotieLink casts it straight to FloatieUI, so it must be the
        /// hosting FloatieUI.
        /// </summary>
        public Control ParentFlotieControl { get; set; }

        /// 

        /// This is the list of the options populated in the Flotie
        /// 
        private OptionDataList optionList = null;
        public OptionDataList OptionList
        {
            get { return optionList; }
            set
            {
                optionList = value;
                // Assigning a list builds the controls at once, adding to whatever children
                // already exist.
                PopulateFloatie();
            }
        }
        private IWorkPaperData m_WorkPaperData;

        public FloatieUserControl()
        {
            InitializeComponent();
        }
        public FloatieUserControl(IWorkPaperData workPaperData)
        {
            InitializeComponent();
            // Passed on to the factory for the children it builds.
            this.m_WorkPaperData = workPaperData;
        }

        /// 

        /// Populates the UserControl with the UI Control as specified by the OptionList passed from BRS
        /// while the control is passed
        private void PopulateFloatie()
        {
            try
            {
                // Each control goes at x 6, y = 5 + the sum of earlier heights. Example: heights
                // 20, 20 and 25 give y 5, 25 and 45, and a control height of 5 + 65 = 70.
                int offset = 5;
                int i = 0;
                int m_TotHeight = 0;

                FloatieControlsFactory controlsFactory = new FloatieControlsFactory(); ;
                IEnumerable<Control> floatieControls = controlsFactory.GetFloatieControls(this.OptionControlType,
                                                                                            this.optionList,
                                                                                            this.RecommendedAnswer,
                                                                                            this.WorkpaperInstanceId,
                                                                                            this.BinderId,
                                                                                            this.TitleId,
                                                                                            this.TableId,
                                                                                            this.RowId,
                                                                                            this.CellId,
                                                                                            this.m_WorkPaperData);


                foreach (Control control in floatieControls)
                {
                    this.Controls.Add(control);
                    if (control is IFloatieControl)
                    {
                        ((IFloatieControl)control).ParentFlotieControl = this.ParentFlotieControl;
                        ((IFloatieControl)control).OnUpdateFloatieData += this.FloatieUserControl_UpdateFloatieData;
                        ((IFloatieControl)control).OnUpdateSelectedFlotieItem += FlotieUserControl_UpdateSelectedFlotieItem;
                    }
                    // The first-item branch gives the same y as the general one, since the running
                    // total is still 0.
                    if (i == 0)
                    {
                        control.Location = new Point(6, offset);
                    }
                    else
                    {
                        control.Location = new Point(6, m_TotHeight + offset);
                    }

                    m_TotHeight = m_TotHeight + control.Height;
                    // Children that are not option controls span the full width from x 0.
                    if (! (control  is IFloatieControl))
                    {
                        control.Left = 0;
                        control.Width = this.Width;
                    }
                    ++i;
                }
                this.Height = m_TotHeight + offset;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Only Up and Down touch it, setting it false. Nothing here sets it back to true, so after
        /// one of those keys, selections in this control stop raising UserControlValueSelected.
        /// </summary>
        bool raiseSelectedEvent = true;
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {

            // Only these two message codes are inspected; the key always continues to the base
            // call.
            if (msg.Msg == 256 || msg.Msg == 260)
            {
                if (keyData == Keys.Up)
                {
                    raiseSelectedEvent = false;
                }
                else if (keyData == Keys.Down)
                {
                    raiseSelectedEvent = false;
                }

            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// in the case of multiselect, instead of RadioButtons we have used Checkboxes
        /// base on the type of control some flag values alters. like IsSelected for Checkbox is not considered
        private void FloatieUserControl_UpdateFloatieData(OptionData optionData)
        {
            try
            {
                // The indexer looks the option up by Text, so the option must already be in
                // optionList.
                this.optionList[optionData.Text].IsSelected = optionData.IsSelected;

                //if not checkbox, then other controls processed.
                if (this.OptionControlType != ControlType.CheckBox)
                {
                    foreach (OptionData dOptionData in optionList)
                    {
                        //clear other ckeckbox which are combined
                        if (dOptionData.Text.Trim().ToUpper() != optionData.Text.Trim().ToUpper())
                        {
                            dOptionData.IsSelected = false;
                        }

                    }

                    if (this.UserControlValueSelected != null && raiseSelectedEvent)
                    {
                        this.UserControlValueSelected(null, EventArgs.Empty);
                    }
                }



            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// GiveOption Data Refreshes the Floatie Item  based on items added into CustomAnswer Dialog
        /// </summary>
        public bool RefreshOptionData(OptionData optionData)
        {
            try
            {
                bool isHeightChanged = false;
                if (this.OptionControlType == ControlType.CheckBox || this.OptionControlType == ControlType.RadioButton)
                {
                    int offset = 5;
                    isHeightChanged = true;
                    Control newControl = new FloatieControlsFactory().GetFloatieControl(this.OptionControlType, this.RecommendedAnswer, optionData);
                    if (newControl != null)
                    {

                        if (newControl is IFloatieControl)
                        {
                            ((IFloatieControl)newControl).ParentFlotieControl = this.ParentFlotieControl;
                            ((IFloatieControl)newControl).OnUpdateFloatieData += this.FloatieUserControl_UpdateFloatieData;
                        }
                        int m_TotHeight = 0;
                        for (int index = 0; index < this.Controls.Count; index++)
                        {
                            m_TotHeight += this.Controls[index].Height;
                        }
                        // Example: children totalling 65 place the new control at y 70, matching
                        // PopulateFloatie's layout.
                        newControl.Location = new Point(6, m_TotHeight + offset);
                        this.Controls.Add(newControl);
                        m_TotHeight += newControl.Height;
                        this.Height = m_TotHeight + offset;

                        // The new control starts checked, so the added answer is selected.
                        if (newControl is FloatieRadioButton)
                        {
                            (newControl as FloatieRadioButton).Checked = true;
                        }
                        else if (newControl is FloatieCheckBox)
                        {
                            (newControl as FloatieCheckBox).Checked = true;
                        }
                    }
                }
                else if (this.OptionControlType == ControlType.ComboBox)
                {
                    isHeightChanged = false;
                    for (int index = 0; index < this.Controls.Count; index++)
                    {
                        if (this.Controls[index] is FloatieComboBox)
                        {
                            ((FloatieComboBox)this.Controls[index]).RefreshOptionData(optionData);
                            break;
                        }
                    }
                }
                return isHeightChanged;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;

        }
        /// <summary>
        /// Raised when a update called from flotie control(ListItem User Control)
        /// </summary>

        private void FlotieUserControl_UpdateSelectedFlotieItem(FlotieItemType flotieItem)
        {
            // Forwards the child's item notification, timed; errors are logged and swallowed.
            using (new FunctionTimer())
            {

                try
                {
                    if (this.OnUpdateSelectedFlotieItem != null)
                    {
                        this.OnUpdateSelectedFlotieItem(flotieItem);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
    }
}
