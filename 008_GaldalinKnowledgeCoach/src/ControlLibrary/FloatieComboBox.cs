/*
 * Shows an OptionDataList as a fixed drop-down list, widens the drop-down to fit its longest
 * entry, and reports the chosen option back through the IFloatieControl callbacks. The option
 * constructor sets RecommendedAnswer first, which splits it into RecommendedAnswerList. The
 * OptionDataList setter then uses that list to mark matching entries with " (Recommended)" while
 * it fills Items and picks the selected entry. Later selection changes are mapped from item
 * position back to an OptionData and passed to OnUpdateFloatieData and OnUpdateSelectedFlotieItem.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    public class FloatieComboBox : ComboBox, IFloatieControl
    {
        #region - Members -
        private string m_RecommendedAnswer = string.Empty;
        private OptionDataList _optionList;
        private const string RecommendedText = " (Recommended)";
        /// <summary>
        /// Filled by CreateRecommendedAnswer from RecommendedAnswer, and null until that split
        /// succeeds.
        /// </summary>
        private string[] RecommendedAnswerList;
        private System.ComponentModel.IContainer components;
        #endregion

        #region - Constructor -
        public FloatieComboBox()
        {
            InitializeComponent();
            StopEvents = false;
        }

        public FloatieComboBox(OptionDataList optionList, string recommendedAnswer)
        {
            InitializeComponent();

            // DropDownList stops free typing, so the user can only pick one of the Items.
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            // Must run before OptionDataList is assigned, because that setter reads
            // RecommendedAnswerList to mark recommended entries.
            RecommendedAnswer = recommendedAnswer;
            OptionDataList = optionList;
            if (optionList!=null && optionList.Count > 0)
            {
                // Picks the entry with the most characters, and the strict comparison keeps the
                // first one on a tie. For "Yes", "Not applicable" and "No" it measures "Not
                // applicable".
                string maxString = optionList[0].Text;
                int maxTextLength = maxString.Length;

                for (int i = 1; i < optionList.Count; i++)
                {
                    if (optionList[i].Text.Length > maxTextLength)
                    {
                        maxString = optionList[i].Text;
                        maxTextLength = maxString.Length;
                    }
                }

                int maxLabelSize;
                maxLabelSize = (int)CreateGraphics().MeasureString(maxString, this.Font).Width;

                // The drop-down is only widened here, never narrowed below its current width.
                if (this.DropDownWidth < maxLabelSize)
                {
                    this.DropDownWidth = maxLabelSize;
                }
            }
            // Subscribed after the items and initial selection are set, so selecting the
            // pre-selected entry inside the setter does not raise the callbacks.
            this.SelectedIndexChanged += new EventHandler(FloatieComboBox_SelectedIndexChanged);
            StopEvents = false;
        }

        /// <summary>
        /// SelectedIndex is mapped to OptionDataList by skipping the "Add custom value" entries,
        /// which the setter leaves out of Items.
        /// </summary>
        void FloatieComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (OnUpdateFloatieData != null)
                {
                    //This is very important to ensou the sync of OptionData and Selectedindex
                    OptionData selectedOption = GetOptionAtItemIndex(this.SelectedIndex);
                    // Only the option found by position is flagged; the IsSelected flags of the
                    // other options are not changed here.
                    selectedOption.IsSelected = true;
                    OnUpdateFloatieData(selectedOption);
                    
                }
                

                // Runs whether or not OnUpdateFloatieData is set, and reports the control kind as
                // FlotieItemType.Control.
                if (OnUpdateSelectedFlotieItem != null)
                {
                    OnUpdateSelectedFlotieItem(FlotieItemType.Control);
                }
            }
            catch (Exception ex)
            {
                 GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region - Public Members -
        public OptionDataList OptionDataList
        {
            get
            {
                return _optionList;
            }
            set
            {
                _optionList = value;
                string strText = string.Empty;
                // Entries are appended to whatever Items already holds. Each listed option adds
                // one entry, with the recommended suffix if its text is in RecommendedAnswerList.
                foreach (OptionData optionData in value)
                {
                    if (IsListed(optionData))
                    {
                        if (CommonFunctions.ContainsValue(optionData.Text, RecommendedAnswerList))
                        {
                            strText = optionData.Text + " (Recommended)";
                        }
                        else
                        {
                            strText = optionData.Text;
                        }
                        this.Items.Add(strText);    

                        // If several options are flagged IsSelected, the last one listed ends up
                        // selected.
                        if (optionData.IsSelected)
                        {
                            this.SelectedItem = strText;      
                            this.SelectedText = strText;
                        }
                    }
                }
                this.Tag = value;
            }
        }

        public OptionData OptionData
        {
            get;
            set;
        }

        public string RecommendedAnswer
        {
            get
            {
                return m_RecommendedAnswer;
            }
            set
            {
                m_RecommendedAnswer = value;
                CreateRecommendedAnswer(value);
            }
        }
        #endregion

        #region - Private Members -
        private static bool IsListed(OptionData optionData)
        {
            // The match ignores case and surrounding spaces, so "  add CUSTOM value " is also
            // excluded.
            return optionData.Text.Trim().ToUpper() != "Add custom value".ToUpper();
        }

        private OptionData GetOptionAtItemIndex(int itemIndex)
        {
            // Uses the same IsListed filter as the setter, so item positions line up with options.
            // ElementAtOrDefault yields null for -1 or for an index past the end.
            return OptionDataList.Where(IsListed).ElementAtOrDefault(itemIndex);
        }

        private void CreateRecommendedAnswer(string strRecommendedAnswerValue)
        {
            try
            {
                // A null RecommendedAnswer makes Split throw; the exception is traced and
                // RecommendedAnswerList keeps its previous value.
                RecommendedAnswerList = strRecommendedAnswerValue.Split(Constants.FloatieSeparator);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region IFloatieControl Members
        public UpdateFloatieData OnUpdateFloatieData
        {
            get;
            set;
        }

        public Control ParentFlotieControl
        {
            get;
            set;
        }
        
        public bool StopEvents
        {
            get;
            set;
        }
        #endregion

        public UpdateSelectedFlotieItem OnUpdateSelectedFlotieItem
        {
            get;
            set;
        }



        public void RefreshOptionData(OptionData optionData)
        {
            try
            {
                // Adds the text as a new item without the recommended suffix or the IsListed
                // filter, then selects it. That raises SelectedIndexChanged when the handler is
                // attached.
                this.Items.Add(optionData.Text);
                this.SelectedItem = optionData.Text;
                this.SelectedText = optionData.Text;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both constructors call this first, to create the container that Dispose releases and to
        /// set the default 145 by 21 size.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.Size = new System.Drawing.Size(145, 21);
            this.AutoSize = true;
        }
    }
}
