/*
 * Turns an OptionDataList into the WinForms controls for one question: check boxes, radio buttons
 * or a single combo box. Link items become FlotieLink controls, and thin separator labels sit
 * between links and the rest. GetFloatieControls walks the options in order, picks a control for
 * each item type, and appends everything to the controlList field, which it returns. Each call on
 * one factory returns that same list instance, so a new factory gives a new list.
 * GetFloatieControl builds one control for one option and returns null when the option is not a
 * control item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.KnowledgeCoach.Interface;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using System.Drawing;

namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    public class FloatieControlsFactory
    {
        #region Members
        /// <summary>
        /// Shared by every call to GetFloatieControls on this instance, and never cleared.
        /// </summary>
        List<Control> controlList = new List<Control>();
        #endregion

        /// <summary>
        /// Builds the separator: an 8-pixel-high label anchored left and right so it stretches with
        /// its parent. Its Paint handler draws the line.
        /// </summary>
        private Control GetDummyFillerControl()
        {
            Label dummy = new Label()
            {
                AutoSize = false,
                Height = 8,
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
            };
            dummy.Paint += new PaintEventHandler(dummy_Paint);
            return dummy;
        }

        void dummy_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                using (Pen seperatorPen = new Pen(Color.LightGray, 1))
                {
                    // Draws a 1-pixel light gray line at half the label's height, y = 4 for the
                    // 8-pixel label, from the label's Left value to its Right value.
                    e.Graphics.DrawLine(seperatorPen, ((Label)sender).Left, ((Label)sender).Height / 2, ((Label)sender).Right, ((Label)sender).Height / 2);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The workpaper, binder, title, table, row and cell ids and workPaperData are only passed
        /// on to each FlotieLink. recommendedAnswer goes to each option control.
        /// </summary>
        public List<Control> GetFloatieControls(ControlType controlType, OptionDataList optionList, string recommendedAnswer, string WorkpaperInstanceId, string BinderId, string TitleId, string TableId, string RowId, string CellId, IWorkPaperData workPaperData)
        {
            try
            {
                OptionData optionData = null;
                string optionTexts = string.Empty;
                switch (controlType)
                {
                    case ControlType.CheckBox:
                        {
                            // Each Control item becomes a FloatieCheckBox, and items whose type is
                            // neither Control nor Link add nothing. For [Link, Control, Control,
                            // Link] the result is link, separator, check box, check box,
                            // separator, link.
                            for (int index = 0; index < optionList.Count; index++)
                            {
                                optionData = optionList[index];
                                // The texts are joined with no separator between them and are only
                                // written to the trace.
                                optionTexts = optionTexts + optionData.Text;
                                if (optionData.ItemType == FlotieItemType.Control)
                                {
                                    controlList.Add(new FloatieCheckBox(optionData, recommendedAnswer));
                                }
                                else if (optionData.ItemType == FlotieItemType.Link)
                                {
                                    // A link at index 0 is followed by a separator, and any later
                                    // link is preceded by one, so the separator sits on the side
                                    // facing the neighbouring controls.
                                    if (index == 0)//first link need no gape
                                    {
                                        controlList.Add(new FlotieLink(optionData, BinderId, TitleId, WorkpaperInstanceId, TableId, RowId, CellId, workPaperData));
                                        controlList.Add(GetDummyFillerControl());
                                    }
                                    else
                                    {
                                        controlList.Add(GetDummyFillerControl());
                                        controlList.Add(new FlotieLink(optionData, BinderId, TitleId, WorkpaperInstanceId, TableId, RowId, CellId, workPaperData));
                                    }

                                }
                            }
                            GaldalinTrace.WriteLine("-------------------------------------------------------");
                            GaldalinTrace.WriteLine(optionTexts);
                            GaldalinTrace.WriteLine("-------------------------------------------------------");


                            return controlList;
                        }
                    case ControlType.ComboBox:
                        {
                            // Only the first and last items are checked for links; a link in the
                            // middle stays in the list and becomes a drop-down entry.
                            if (optionList[0].ItemType == FlotieItemType.Link)
                            {
                                optionData = optionList[0];
                                controlList.Add(new FlotieLink(optionData, BinderId, TitleId, WorkpaperInstanceId, TableId, RowId, CellId, workPaperData));
                                controlList.Add(GetDummyFillerControl());
                                // RemoveAt changes the caller's OptionDataList, so after this call
                                // that list no longer holds the leading or trailing link.
                                optionList.RemoveAt(0);
                            }
                            // The trailing link is removed before the combo box is built, so that
                            // link's text is not added as a drop-down item.
                            OptionData trailingLink = null;
                            if (optionList[optionList.Count() - 1].ItemType == FlotieItemType.Link)
                            {
                                trailingLink = optionList[optionList.Count() - 1];
                                optionList.RemoveAt(optionList.Count() - 1);
                            }
                            // For [Link A, X, Y, Link B] the list is now [X, Y], and the result is
                            // link A, separator, combo box, separator, link B.
                            controlList.Add(new FloatieComboBox(optionList, recommendedAnswer));
                            if (trailingLink != null)
                            {
                                optionData = trailingLink;
                                controlList.Add(GetDummyFillerControl());
                                controlList.Add(new FlotieLink(optionData, BinderId, TitleId, WorkpaperInstanceId, TableId, RowId, CellId, workPaperData));
                            }
                            return controlList;
                        }
                    case ControlType.RadioButton:
                        {
                            // Same layout as the check box case, with a FloatieRadioButton for
                            // each control item.
                            for (int index = 0; index < optionList.Count; index++)
                            {
                                optionData = optionList[index];
                                if (optionData.ItemType == FlotieItemType.Control)
                                {

                                    controlList.Add(new FloatieRadioButton(optionData, recommendedAnswer));
                                }
                                else if (optionData.ItemType == FlotieItemType.Link)
                                {
                                    if (index == 0)//first link need no gape
                                    {
                                        controlList.Add(new FlotieLink(optionData, BinderId, TitleId, WorkpaperInstanceId, TableId, RowId, CellId, workPaperData));
                                        controlList.Add(GetDummyFillerControl());
                                    }
                                    else
                                    {
                                        controlList.Add(GetDummyFillerControl());
                                        controlList.Add(new FlotieLink(optionData, BinderId, TitleId, WorkpaperInstanceId, TableId, RowId, CellId, workPaperData));
                                    }

                                }
                            }
                            return controlList;
                        }
                    default:
                        {
                            // Any other control type is laid out as radio buttons, exactly as in
                            // the RadioButton case.
                            for (int index = 0; index < optionList.Count; index++)
                            {
                                optionData = optionList[index];
                                if (optionData.ItemType == FlotieItemType.Control)
                                {

                                    controlList.Add(new FloatieRadioButton(optionData, recommendedAnswer));
                                }
                                else if (optionData.ItemType == FlotieItemType.Link)
                                {
                                    if (index == 0)//first link need no gape
                                    {
                                        controlList.Add(new FlotieLink(optionData, BinderId, TitleId, WorkpaperInstanceId, TableId, RowId, CellId, workPaperData));
                                        controlList.Add(GetDummyFillerControl());
                                    }
                                    else
                                    {
                                        controlList.Add(GetDummyFillerControl());
                                        controlList.Add(new FlotieLink(optionData, BinderId, TitleId, WorkpaperInstanceId, TableId, RowId, CellId, workPaperData));
                                    }

                                }
                            }
                            return controlList;
                        }
                }
            }
            catch (Exception)
            {
                // Exceptions reach the caller without being logged, unlike GetFloatieControl,
                // which traces them and returns null.
                throw;
            }

        }


        /// <summary>
        /// Creates one control with no links or separators. CheckBox gives a FloatieCheckBox, every
        /// other type, including ComboBox, gives a FloatieRadioButton, and a non-Control item gives
        /// null.
        /// </summary>
        public Control GetFloatieControl(ControlType controlType, string recommendedAnswer, OptionData optionData)
        {
            try
            {
                switch (controlType)
                {
                    case ControlType.CheckBox:
                        {
                            if (optionData.ItemType == FlotieItemType.Control)
                            {
                                return new FloatieCheckBox(optionData, recommendedAnswer);
                            }
                            break;
                        }
                    case ControlType.RadioButton:
                        {
                            if (optionData.ItemType == FlotieItemType.Control)
                            {
                                return new FloatieRadioButton(optionData, recommendedAnswer);
                            }
                            break;
                        }
                    default:
                        {
                            if (optionData.ItemType == FlotieItemType.Control)
                            {
                                return new FloatieRadioButton(optionData, recommendedAnswer);
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // A failure while building the control is traced and ends in the same null result
                // as a non-control item.
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
    }

}
