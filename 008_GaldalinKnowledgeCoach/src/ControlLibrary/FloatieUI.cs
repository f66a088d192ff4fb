/*
 * Hosts one option-picking user control in a borderless popup that stays out of the taskbar, with
 * an optional comment box. It reports the chosen options through OnUpdateCellDataFromFlotie.
 * AddControl reads HasComment and CommentText, so set them first; it sizes the form from the
 * hosted control and the scale factor saved by ScaleControl, then builds an access-key map from
 * the child radio buttons and check boxes. Three paths reach RaiseValueSelected, which reports the
 * selection: the hosted control's value-selected event, Enter/Left/Right in ProcessCmdKey, and
 * Deactivate. The flags onUpdateRaised and ValueSelectedRaising stop one selection from being
 * reported twice. Activated moves the form back inside the screen it sits on.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    public partial class FloatieUI : Form
    {
        /// <summary>
        /// The hosted control when it is a FloatieUserControl; the as-cast in AddControl leaves it
        /// null for any other UserControl, so OptionList then returns null.
        /// </summary>
        private FloatieUserControl m_UIControl;

        /// <summary>
        /// Height cap, in unscaled pixels, for the hosted area. It is multiplied by
        /// _scaleFactor.Height before use; a taller control is clipped to this height and scrolled.
        /// </summary>
        const int CONTROLHEIGHT = 140;
        /// <summary>
        /// Width cap for the hosted control. Unlike the height cap it is applied without scaling.
        /// </summary>
        const int CONTROLWIDTH = 435;

        /// <summary>
        /// Stored by ScaleControl and holds zero until ScaleControl has run. AddControl and
        /// RefreshOptionData multiply by it, so before any scaling their computed heights come out
        /// as 0.
        /// </summary>
        private System.Drawing.SizeF _scaleFactor;

        /// <summary>
        /// Set once by HandleFloatieClose so that Close is requested only a single time; nothing
        /// clears it.
        /// </summary>
        private bool IsClosing;
        /// <summary>
        /// Maps one upper-cased character to the radio button or check box that the keyboard
        /// toggles; filled by SetControlListbasedOnAccessKey.
        /// </summary>
        Dictionary<string, IFloatieControl> m_ControlListBasedOnAccessKey = null;
        /// <summary>
        /// IsDeActivate starts true so losing focus commits by default. InitialValue -1 matches
        /// none of the fallback cases 1 to 3, so until AddControl runs an empty selection leaves
        /// SelectedAnswer unchanged.
        /// </summary>
        public FloatieUI()
        {
            InitializeComponent();
            SetControlText();
            m_ControlListBasedOnAccessKey = new Dictionary<string, IFloatieControl>();
            this.IsDeActivate = true;
            SelectedKey = Keys.None;
            InitialValue = -1;
        }

        #region used to SetParent
        [DllImport("user32.dll")]
        static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        #endregion
        /// <summary>
        /// Read at the time of AddControl, for panel visibility, form height and form width, and
        /// again in RefreshOptionData for the height.
        /// </summary>
        public bool HasComment { get; set; }

        /// <summary>
        /// Copied into the comment box only in AddControl and only when HasComment is true; the
        /// comment sent out with the event is the text box content, not this property.
        /// </summary>
        public string CommentText { get; set; }


        /// <summary>
        /// Raised by RaiseValueSelected with CellDataId, the option list, the comment text and
        /// ReferenceObject. With no handler attached, RaiseValueSelected neither raises anything
        /// nor updates SelectedAnswer.
        /// </summary>
        public event UpdateCellDataFromFlotie OnUpdateCellDataFromFlotie;
        public event UpdateSelectedFlotieItem OnUpdateSelectedFlotieItem;

        /// <summary>
        /// Cell Data Id is used to Update the cell data
        /// </summary>
        public string CellDataId { get; set; }

        /// <summary>
        /// Passed back unchanged as the last argument of OnUpdateCellDataFromFlotie.
        /// </summary>
        public object ReferenceObject { get; set; }

        /// <summary>
        /// Based on the key pressed we need to update the control so saving it to a property.
        /// </summary>
        public Keys SelectedKey { get; set; }

        /// <summary>
        /// DefaultText, DefaultText2 and DefaultTextForReset are the fallback answers that
        /// RaiseValueSelected assigns when no option is selected; InitialValue picks which one.
        /// </summary>
        public string DefaultText { get; set; }
        public string DefaultText2 { get; set; }
        public string DefaultTextForReset { get; set; }
        /// <summary>
        /// 1 means the answer given to AddControl matched DefaultText, 2 that it matched
        /// DefaultText2, 3 that it matched neither; -1 until AddControl runs.
        /// </summary>
        public int InitialValue { get; set; }
        
        /// <summary>
        /// The Option Data List
        /// </summary>
        public OptionDataList OptionList
        {
            get
            {
                // Null when nothing has been added or when the hosted control is not a
                // FloatieUserControl.
                if (m_UIControl != null)
                {
                    return m_UIControl.OptionList;
                }
                return null;
            }
        }

        /// <summary>
        /// Records the current answer as both selected and previous, classifies it against the
        /// defaults for InitialValue, then hosts the control and builds the key map. Example:
        /// answer "No", defaults "Yes" and "No" gives InitialValue 2.
        /// </summary>
        public void AddControl(UserControl userControl, string SelectedAnswer, string defaultAnswer, string defaultAnswer2, string defaultAnswerForReset)
        {
            this.SelectedAnswer = SelectedAnswer;
            this.PreviousAnswer = SelectedAnswer;
            this.DefaultText = defaultAnswer;
            this.DefaultText2 = defaultAnswer2;
            this.DefaultTextForReset = defaultAnswerForReset;

            // defaultAnswer is tested first, so an answer that equals both defaults gets 1.
            if (SelectedAnswer.IsStringEqual(defaultAnswer))
            {
                this.InitialValue = 1;
            }
            else if (SelectedAnswer.IsStringEqual(defaultAnswer2))
            {
                this.InitialValue = 2;
            }
            else
            {
                this.InitialValue = 3;
            }

            // The key map is built after hosting, from userControl.Controls; a FloatieUserControl
            // fills those children when its OptionList is assigned.
            AddControl(userControl);
            SetControlListbasedOnAccessKey(userControl);

        }
        /// <summary>
        /// Populates the AccessKEy and IFloatie Controls list which is used to select
        /// the relavent custon after key is pressed from the keyboard.
        /// </summary>

        private void SetControlListbasedOnAccessKey(UserControl userControl)
        {
            try
            {
                // Cleared so that keys from a previously hosted control do not survive.
                m_ControlListBasedOnAccessKey.Clear();
                // Scans direct children only, and of those only radio buttons and check boxes that
                // carry OptionData.
                foreach (Control ctl in userControl.Controls)
                {
                    if (ctl is FloatieRadioButton ||
                        ctl is FloatieCheckBox)
                    {
                        if (((IFloatieControl)ctl).OptionData != null)
                        {
                            string textlookUp = ((IFloatieControl)ctl).OptionData.Text;
                            // Each control takes the first character of its text that no earlier
                            // control holds. Example: "Yes", "No", "Not applicable" get Y, N and
                            // O, because N is already taken. A control whose characters are all
                            // taken gets no key.
                            for (int index = 0; index < textlookUp.Length; index++)
                            {
                                char ch = textlookUp[index];
                                {
                                    if (!m_ControlListBasedOnAccessKey.ContainsKey(ch.ToString().ToUpper()))
                                    {
                                        m_ControlListBasedOnAccessKey.Add(ch.ToString().ToUpper(), ctl as IFloatieControl);
                                        break;
                                    }
                                }

                            }


                        }

                    }
                }



            }
            catch (Exception ex)
            {
                // Logged and swallowed, which can leave the map partly filled.
                GaldalinTrace.WriteException(ex);
            }

        }

        private void SetControlText()
        {
            // Replaces the designer label text with the resource string.
            this.label1.Text = Interface.ResourceHelper.GetString("Cntl_PlanApp_Comment");
        }
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            // Only the latest factor is kept; it is overwritten on each call, not multiplied.
            this._scaleFactor = factor;
        }
        /// <summary>
        /// Used to Add the Control to the Floatiw
        /// </summary>
        /// <param name="userControl"></param>
        public void AddControl(UserControl userControl)
        {

            // Example at scale 1.0 with HasComment and an 80-pixel comment panel: a 100-pixel
            // control gives form height 100+80+18 = 198 and no scrolling. A 300-pixel control
            // gives 140+80+18 = 238, with panControl held at 140 and scrolling.
            try
            {
                //commentheight
                int commentheight = (int)Math.Round(18F * _scaleFactor.Height);

                int controlHeight = (int)Math.Round(CONTROLHEIGHT * _scaleFactor.Height);


                // Only one hosted control is kept at a time.
                this.panControl.Controls.Clear();

                this.panControl.Controls.Add(userControl);

                // Selection and item events are wired only for FloatieUserControl; other
                // UserControls never trigger a commit through this path.
                if (userControl is FloatieUserControl)
                {
                    (userControl as FloatieUserControl).UserControlValueSelected += this.FloatieUI_UserControlValueSelected;
                    (userControl as FloatieUserControl).OnUpdateSelectedFlotieItem += this.FloatieUI_OnUpdateSelectedFlotieItem;
                }

                panComment.Visible = HasComment;

                if (userControl.Height < controlHeight)
                {
                    this.Height = userControl.Height + (HasComment ? panComment.Height : 0) + commentheight;
                }
                else
                {
                    this.Height = controlHeight + (HasComment ? panComment.Height : 0) + commentheight;
                }

                if (HasComment)
                {
                    // Uses the wider of the control and the comment panel; 35 pixels are then
                    // added in either case.
                    this.Width = userControl.Width > panComment.Width ? userControl.Width : panComment.Width;
                }
                else
                {
                    this.Width = userControl.Width;
                }
                
                //some offset added
                this.Width += 35;

                if (userControl.Height < controlHeight)
                {
                    // A small nonzero minimum is set only for a control taller than the cap, so
                    // that the panel scrolls it.
                    panControl.AutoScrollMinSize = new Size(0, 0);
                    panControl.Height = userControl.Height;
                }
                else
                {
                    //we need to auto scroll
                    panControl.AutoScrollMinSize = new Size(0, 20);
                    panControl.Height = controlHeight;
                }

                // The form width above was already computed from the unclamped control width.
                if (userControl.Width > CONTROLWIDTH)
                {
                    panControl.Width = CONTROLWIDTH;
                    userControl.Width = CONTROLWIDTH;
                }

                m_UIControl = userControl as FloatieUserControl;

                if (HasComment)
                {
                    // Prefills the comment box from CommentText.
                    this.txtComment.Text = this.CommentText;
                }
            }
            catch (Exception ex)
            {
                throw ex; ;
            }
        }

        private void FloatieUI_OnUpdateSelectedFlotieItem(FlotieItemType flotieItemType)
        {
            try
            {

                // Forwards the hosted control's item notification to this form's own subscribers;
                // errors are logged and swallowed.
                if (OnUpdateSelectedFlotieItem != null)
                {
                    //raise the event
                    OnUpdateSelectedFlotieItem.Invoke(flotieItemType);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }
        /// <summary>
        /// Raised when the value is selected through control selection.
        /// </summary>
        public void FloatieUI_UserControlValueSelected(object sender, EventArgs e)
        {
            try
            {
                // Always asks for the event; errors are logged and then rethrown to the caller.
                RaiseValueSelected(true);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                // Every key is recorded, so RaiseValueSelected can tell that the last key was
                // Escape and keep SelectedAnswer unchanged.
                this.SelectedKey = keyData;
                // Only these two message codes trigger the handling below; every message still
                // reaches the base call.
                if (msg.Msg == 256 || msg.Msg == 260)
                {
                    // Tab and Escape only close the form; they do not call RaiseValueSelected
                    // here.
                    if (keyData == Keys.Tab)
                    {
                        HandleFloatieClose();
                    }
                    else if (keyData == (Keys.Shift | Keys.Tab | Keys.Back))
                    {
                        HandleFloatieClose();
                    }
                    else if (keyData == Keys.Enter)
                    {
                        // Enter, Right and Left commit the selection but leave the form open.
                        RaiseValueSelected(true);
                    }
                    else if (keyData == Keys.Right)
                    {
                        RaiseValueSelected(true);
                    }
                    else if (keyData == Keys.Left)
                    {
                        RaiseValueSelected(true);
                    }
                    else if (keyData == Keys.Escape)
                    {
                        HandleFloatieClose();
                    }
                    else if (m_ControlListBasedOnAccessKey != null && m_ControlListBasedOnAccessKey.Count > 0)
                    {
                        #region Check checkbox or RadioButton is there based on AccessKey
                        IFloatieControl floatieControl = null;
                        // keyData.ToString() yields a bare letter such as "A" only for an
                        // unmodified letter key. A modified key such as "A, Shift" or a digit key
                        // such as "D1" never finds a map entry.
                        if (m_ControlListBasedOnAccessKey.TryGetValue(keyData.ToString().ToUpper(), out floatieControl))
                        {
                            if (floatieControl is FloatieCheckBox)
                            {
                                (floatieControl as FloatieCheckBox).Checked = ! (floatieControl as FloatieCheckBox).Checked;
                            }
                            else if (floatieControl is FloatieRadioButton)
                            {
                                (floatieControl as FloatieRadioButton).Checked = !(floatieControl as FloatieRadioButton).Checked;
                            }
                        }
                        #endregion
                    }

                }
                // The key is never consumed here; the base class decides.
                return base.ProcessCmdKey(ref msg, keyData);
            }
            catch (Exception ex)
            {

                GaldalinTrace.WriteException(ex);
                throw;
            }


        }
       
        private void FloatieUI_Leave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// When false, Deactivate does not commit. FlotieLink clears it while its custom-answer
        /// dialog is open and sets it back when the dialog's OK event arrives.
        /// </summary>
        public bool IsDeActivate { get; set; }
        /// <summary>
        /// OnUpdateRaised this property used to check the flotie item is updated by FloatieItemType 
        /// </summary>
        /// <remarks>
        /// if FloatieItemType is Checkbox, we need to invoke onupdate event
        /// in all the case if the checkbox value is not updated we will raise this event while tab key pressed(Going away)
        /// because of this we have check to avoid invoking FloatieUI_UserControlValueSelected event unnecessarily
        /// </remarks>
        private bool onUpdateRaised = false;
        public bool OnUpdateRaised
        {
            get { return onUpdateRaised; }
            set { onUpdateRaised = value; }
        }
        /// <summary>
        /// Commits when the popup loses focus, unless that is suppressed.
        /// </summary>
        private void FloatieUI_Deactivate(object sender, EventArgs e)
        {
            try
            {

                if (this.IsDeActivate)
                {
                    // Skips the commit while a commit is already running, since the handler may
                    // move focus, and when a report has already been sent.
                    if (!ValueSelectedRaising && !onUpdateRaised)
                    {
                        GaldalinTrace.WriteLine(" On Update raised =:> " + onUpdateRaised.ToString());
                        this.RaiseValueSelected(true);
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        /// <summary>
        /// This is the Answer which was selected by the User
        /// </summary>
        public string SelectedAnswer { get; set; }
        /// <summary>
        /// This is the Answer which was there prior to the changes by the User
        /// Needed for Checic Mark / CrossMark rendering.
        /// </summary>
        public string PreviousAnswer { get; set; }

        /// <summary>
        /// Raised when the value is selected/updated
        /// </summary>

        bool valueSelected;
        bool ValueSelectedRaising;
        
        /// <summary>
        /// All shown callers pass true. A Keys.Escape as the last key leaves SelectedAnswer as it
        /// was, but the event is still raised.
        /// </summary>
        private void RaiseValueSelected(bool raiseEvent)
        {
            this.valueSelected = raiseEvent;
            // Held true for the whole call and reset in finally, so a Deactivate caused by an
            // event handler does not re-enter.
            this.ValueSelectedRaising = true;
            try
            {
                // The flag alternates. Enter raises the event and sets it, so the following
                // Deactivate skips; a later call only clears it and returns without reporting.
                if (onUpdateRaised) { onUpdateRaised = false; return; }

                OptionDataList optionList = null;
                if (this.OnUpdateCellDataFromFlotie != null)
                {
                    if (this.m_UIControl != null)
                    {
                        optionList = this.m_UIControl.OptionList;
                    }
                    if (optionList != null && optionList.Count > 0)
                    {
                        // Selected texts are joined with ";\r", so selected "A" and "C" give
                        // "A;\rC".
                        StringBuilder selectedOptionData = new StringBuilder();


                        foreach (OptionData optionData in optionList)
                        {
                            if (optionData.IsSelected)
                            {
                                if (!string.IsNullOrEmpty(selectedOptionData.ToString()))
                                {
                                    selectedOptionData.Append(";\r");
                                }
                                selectedOptionData.Append(optionData.Text);
                            }
                        }

                        if (this.SelectedKey != Keys.Escape)
                        {

                            // With nothing selected, InitialValue picks the fallback answer; -1
                            // assigns nothing.
                            if (selectedOptionData != null && selectedOptionData.Length > 0)
                            {
                                SelectedAnswer = selectedOptionData.ToString();
                            }
                            // For Initial value of Yes or No which has checkmark and cross mark
                            else if (InitialValue == 1)
                            {
                                SelectedAnswer = DefaultText;
                            }
                            else if (InitialValue == 2)
                            {
                                SelectedAnswer = DefaultText2;
                            }
                            else if (InitialValue == 3)
                            {
                                SelectedAnswer = DefaultTextForReset;
                            }

                        }



                    }
                    // Raised even when optionList is null or empty. If the handler throws, the
                    // error is logged and onUpdateRaised stays unset.
                    if (raiseEvent && this.OnUpdateCellDataFromFlotie != null)
                    {
                        this.OnUpdateCellDataFromFlotie(this.CellDataId, optionList, this.txtComment.Text, this.ReferenceObject);
                        onUpdateRaised = true;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

            }
            finally
            {
                this.ValueSelectedRaising = false;
            }
        }

        public void HandleFloatieClose()
        {
            try
            {
                // The flag is set before Close, so a further close request raised while closing
                // does nothing.
                if (!IsClosing)
                {
                    IsClosing = true;
                    Close();

                }
            }
            catch
            {
                throw;
            }

        }
        private void FloatieUI_Activated(object sender, EventArgs e)
        {
            try
            {
                var currenctScreenLocation = this.Location;

                // The screen is chosen by the form's top-left corner; when no screen contains that
                // corner, the form is left where it is.
                Screen currentScreen = Screen.AllScreens.Where(s => s.Bounds.Contains(Location)).FirstOrDefault();
                if (currentScreen == null)
                    return;


                var screenBounds = currentScreen.Bounds;
                //kind of hack to make sure 
                if (currenctScreenLocation.Y + Height > screenBounds.Height)
                {
                    Top -= ((currenctScreenLocation.Y + Height) - screenBounds.Height + 40);
                }
                // Example: Right 2000 on a screen ending at 1920 moves Left by 80.
                if (Right > screenBounds.Right)
                {
                    Left -= (Right - screenBounds.Right);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #region Refresh Data By Workpaper - 2012-01-17
        /// <summary>
        /// Appends options supplied later, such as a custom answer. It needs a hosted
        /// FloatieUserControl and adjusts only heights; width and scroll settings stay as
        /// AddControl left them. Errors are logged and swallowed.
        /// </summary>
        public void RefreshOptionData(OptionDataList optionDataList)
        {
            try
            {

                int commentheight = (int)Math.Round(18F * _scaleFactor.Height);

                int controlHeight = (int)Math.Round(CONTROLHEIGHT * _scaleFactor.Height);
                foreach (OptionData optionData in optionDataList)
                {
                    // Options are matched by Text, so one whose text already exists is skipped.
                    OptionData existingOptionData = this.m_UIControl.OptionList[optionData.Text];
                    if (existingOptionData == null)
                    {
                        // Added to the shared list before the control is built, so the new option
                        // is part of what RaiseValueSelected reports.
                        this.m_UIControl.OptionList.Add(optionData);
                        // Resizing happens only when the control reports a height change, which it
                        // does for check boxes and radio buttons.
                        if (this.m_UIControl.RefreshOptionData(optionData))
                        {
                            if (m_UIControl.Height < controlHeight)
                            {
                                this.Height = m_UIControl.Height + (HasComment ? panComment.Height : 0) + commentheight;
                            }
                            else
                            {
                                this.Height = controlHeight + (HasComment ? panComment.Height : 0) + commentheight;
                            }

                            if (m_UIControl.Height < controlHeight)
                            {
                                panControl.Height = m_UIControl.Height;
                            }
                            else
                            {
                                //we need to auto scroll
                                panControl.Height = controlHeight;
                            }
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
    }
}
