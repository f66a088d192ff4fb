/*
 * Renders one option as a link whose option text decides what it opens. "Add custom value" opens a
 * CustomAnswer dialog and, on OK, passes its result to the hosting FloatieUI's RefreshOptionData.
 * "CUSTOMIZE AUDIT AREAS" shows a ListItemUI for the same workpaper cell identifiers.
 * ParentFlotieControl is cast directly to FloatieUI. While the dialog is open the popup's
 * IsDeActivate is cleared, so moving focus to the dialog does not commit; it is set again when the
 * dialog's OK event arrives. Both paths report FlotieItemType.Link through
 * OnUpdateSelectedFlotieItem.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    public partial class FlotieLink : LinkLabel, IFloatieControl
    {
        private string m_BinderId;
        private string m_TitleId;
        private string m_WorkpaperInstanceId;
        private string m_TableId;
        private string m_RowId;
        private string m_CellId;
        private IWorkPaperData m_WorkpaperData;
        /// <summary>
        /// The dialog opened by the last click; its CustomData is read when the OK event arrives.
        /// </summary>
        CustomAnswer customAnswer=null;
        public bool StopEvents { get; set; }
       
        
        public FlotieLink()
        {
            InitializeComponent();
            this.StopEvents = false;
        }
        /// <summary>
        /// optionData must be non-null, since its Text becomes the link text.
        /// </summary>
        public FlotieLink(OptionData optionData, string binderId, string titleId, string workpaperInstanceId, string tableId, string rowId, string cellId,IWorkPaperData workPaperData)
        {
            InitializeComponent();
            this.LinkBehavior = LinkBehavior.AlwaysUnderline;
            this.AutoSize = true;
            this.OptionData = optionData;
            this.Text = this.OptionData.Text;
            this.m_BinderId = binderId;
            this.m_TitleId = titleId;
            this.m_WorkpaperInstanceId = workpaperInstanceId;
            this.m_TableId = tableId;
            this.m_RowId = rowId;
            this.m_CellId = cellId;
            this.LinkClicked += new LinkLabelLinkClickedEventHandler(FlotieLink_LinkClicked);
            this.m_WorkpaperData = workPaperData;
            this.StopEvents = false;


        }

        private void FlotieLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Both sides are trimmed and upper-cased, so " add custom value " also matches.
                if (this.OptionData.Text.Trim().ToUpper() == "Add custom value".ToUpper())
                {
                    customAnswer = new CustomAnswer(string.Empty,
                                                    m_BinderId,
                                                    m_TitleId,
                                                    m_WorkpaperInstanceId,
                                                    m_TableId,
                                                    m_RowId,
                                                    m_CellId);
                    // The dialog receives the popup's current option list.
                    customAnswer.OptionList = ((FloatieUI)this.ParentFlotieControl).OptionList;


                    // Opens at the popup's top-left corner.
                    customAnswer.Location = new Point(this.ParentFlotieControl.Left, this.ParentFlotieControl.Top);
                    customAnswer.OnOkClicked += this.customAnswer_OnOKClicked;

                    ((FloatieUI)this.ParentFlotieControl).IsDeActivate = false;
                    // Shown modeless; the result arrives through OnOkClicked.
                    customAnswer.Show();
                }
                else if (this.OptionData.Text.Trim().ToUpper() == "CUSTOMIZE AUDIT AREAS")
                {
                    #region  Customize Audit Areas
                    ListItemUI customItemUI = null;
                    if (m_WorkpaperData != null)
                    {
                        // Reuses the workpaper's shared ListItemUI when workpaper data was given;
                        // otherwise a new one is created.
                        customItemUI = this.m_WorkpaperData.CustomItemUI;
                    }
                    else
                    {
                        customItemUI = new ListItemUI();
                    }
                    customItemUI.BinderID = this.m_BinderId;
                    customItemUI.TitleId = this.m_TitleId;
                    customItemUI.WorkPaperInstanceID = this.m_WorkpaperInstanceId;
                    customItemUI.TableID = this.m_TableId;
                    customItemUI.RowID = this.m_RowId;
                    customItemUI.CellID = this.m_CellId;
                    // A window whose handle already exists is not shown again, only brought
                    // forward.
                    if (!customItemUI.IsHandleCreated)
                    {
                        customItemUI.Show();
                    }
                    customItemUI.BringToFront();
                    // Toggling TopMost on and off lifts the window above others without leaving it
                    // topmost.
                    customItemUI.TopMost = true;
                    customItemUI.TopMost = false;
                    #endregion
                }
                
                // Raised after either branch, and also when the text matches neither.
                if (OnUpdateSelectedFlotieItem != null)
                {
                    OnUpdateSelectedFlotieItem(FlotieItemType.Link);
                } 
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void customAnswer_OnOKClicked(bool isOkClicked)
        {
            try
            {
                // The custom value is wrapped in a one-item list. RefreshOptionData skips it when
                // an option with the same text already exists.
                if (this.customAnswer != null & isOkClicked)
                {
                    OptionDataList  optionDataList = new OptionDataList();     

                    optionDataList.Add(this.customAnswer.CustomData);
                    ((FloatieUI)this.ParentFlotieControl).RefreshOptionData(optionDataList); 
                }
                ((FloatieUI)this.ParentFlotieControl).IsDeActivate = true;
                if (this.OnUpdateSelectedFlotieItem != null)
                {
                    this.OnUpdateSelectedFlotieItem(FlotieItemType.Link);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }



        #region IFloatieControl Members

        public OptionDataList OptionDataList
        {
            get;
            set;
        }

        public Control ParentFlotieControl
        {
            get;
            set;
        }

        public OptionData OptionData
        {
            get;
            set;
        }


        public UpdateFloatieData OnUpdateFloatieData
        {
            get;
            set;
        }


        /// <summary>
        /// FloatieUserControl subscribes to this with +=; the link invokes it with
        /// FlotieItemType.Link.
        /// </summary>
        public UpdateSelectedFlotieItem OnUpdateSelectedFlotieItem
        {
            get;
            set;
        }

        #endregion
    }
}
