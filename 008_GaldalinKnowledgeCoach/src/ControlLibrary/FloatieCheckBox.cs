/*
 * Check box bound to a single OptionData: it shows the option's text, appends a recommended marker
 * when that text is among the recommended answers, and mirrors its checked state into
 * OptionData.IsSelected. Each later change of Checked then notifies the two callback properties,
 * first with the option and then with the item type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    public partial class FloatieCheckBox : CheckBox, IFloatieControl
    {
        const string RecommendedText = " (Recommended)";
        OptionData _optionData;

        #region IFloatieControl Members

        public Control ParentFlotieControl { get; set; }
        public bool StopEvents { get; set; }

        #endregion

        public FloatieCheckBox()
        {
            InitializeComponent();
            this.StopEvents = false;
        }
        public FloatieCheckBox(OptionData optionData, string recommendedAnswer)
        {
            InitializeComponent();
            // RecommendedAnswer is set before OptionData because the OptionData setter reads
            // RecommendedAnswerList to decide on the marker.
            this.RecommendedAnswer = recommendedAnswer;
            this.OptionData = optionData;

            // Handlers are attached only after OptionData has set Checked, so building the box
            // raises no change callbacks.
            this.CheckedChanged +=new EventHandler(FloatieCheckBox_CheckedChanged);
            this.Enter += new EventHandler(FloatieCheckBox_Enter);
            this.Leave += new EventHandler(FloatieCheckBox_Leave);
            this.StopEvents = false;
        }

        void FloatieCheckBox_Leave(object sender, EventArgs e)
        {
            // Restores the normal control color that Enter replaced with light gray to show focus.
            BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
        }

        void FloatieCheckBox_Enter(object sender, EventArgs e)
        {
            BackColor = Color.LightGray;
        }

        void FloatieCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The state is written back before notifying, so the callbacks see the updated
                // option; exceptions are traced, not rethrown.
                this.OptionData.IsSelected = this.Checked;
                if (OnUpdateFloatieData != null)
                {
                    OnUpdateFloatieData(OptionData);
                }

                if (OnUpdateSelectedFlotieItem != null)
                {
                    OnUpdateSelectedFlotieItem(FlotieItemType.OptionData);
                }
                
            }
            catch(Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
        }

        #region +++++ IOptionDataControl Members +++++

        public OptionDataList OptionDataList { get; set; }

        public OptionData OptionData
        {
            get
            {
                return _optionData;
            }
            set
            {
                _optionData = value;
                this.Text = value.Text;
                this.Checked = value.IsSelected;
                this.Tag = value;
                // The marker is added only to the displayed text; the OptionData text stays
                // unchanged.
                if (CommonFunctions.ContainsValue(_optionData.Text, this.RecommendedAnswerList) == true)
                {
                    this.Text += RecommendedText;
                }

                if (value != null)
                    CommonFunctions.SetToolTipForWiderControl(this, value.Text);
            }
        }
        #endregion

        string[] RecommendedAnswerList;
        string m_RecommendedAnswer = string.Empty;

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

        private void CreateRecommendedAnswer(string strRecommendedAnswerValue)
        {
            try
            {
                // Splits on Constants.FloatieSeparator; a null value makes Split throw, which is
                // traced and leaves the previous list in place.
                RecommendedAnswerList = strRecommendedAnswerValue.Split(Constants.FloatieSeparator);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Plain delegate properties rather than events: assigning one replaces any handler set
        /// before.
        /// </summary>
        public UpdateFloatieData OnUpdateFloatieData { get; set; }
        public UpdateSelectedFlotieItem OnUpdateSelectedFlotieItem { get; set; }
    }
}
