/*
 * Shows one OptionData as a radio button whose text gains " (Recommended)" when the option's text
 * is among the recommended answers. Checking it marks the option selected and passes it to
 * OnUpdateFloatieData. Any change of the checked state reports FlotieItemType.ActiveOption to
 * OnUpdateSelectedFlotieItem. While StopEvents is true, the button puts Checked back to the
 * option's IsSelected value instead of reporting.
 */
using System;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    public class FloatieRadioButton : RadioButton, IFloatieControl
    {
        #region - Members -
        private string m_RecommendedAnswer = string.Empty;
        private const string RecommendedText = " (Recommended)";
        private string[] RecommendedAnswerList;
        private System.ComponentModel.IContainer components;
        #endregion

        #region - Constructor -
        public FloatieRadioButton()
        {
            InitializeComponent();
            StopEvents = false;
        }

        public FloatieRadioButton(OptionData optionData, string recommendedAnswer)
        {
            InitializeComponent();
            // Set before OptionData because that setter reads RecommendedAnswerList. The handler
            // is attached last, so the initial Checked value does not raise the callbacks.
            RecommendedAnswer = recommendedAnswer;
            OptionData = optionData;
            this.CheckedChanged += new EventHandler(FloatieRadioButton_CheckedChanged);
            StopEvents = false;
        }

        void FloatieRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // In the else branch, restoring Checked from IsSelected raises CheckedChanged
                // again; that call lands in the same branch and assigns the same value, so it
                // settles there.
                if (!StopEvents)
                {
                    // Only the button becoming checked updates its option. When it is cleared
                    // because a sibling was chosen, its IsSelected flag is left as it was.
                    if (OnUpdateFloatieData != null && this.Checked)
                    {
                        OptionData.IsSelected = this.Checked;
                        OnUpdateFloatieData(OptionData);
                    }

                    // Raised on both checking and unchecking, so one click among sibling buttons
                    // may report more than once.
                    if (OnUpdateSelectedFlotieItem != null)
                    {
                        OnUpdateSelectedFlotieItem(FlotieItemType.ActiveOption);
                    }
                }

                else
                {
                    ((RadioButton)sender).Checked = OptionData.IsSelected;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        private OptionData _optionData;

        #region - Public Members -
        public OptionDataList OptionDataList
        {
            get;
            set;
        }

        public OptionData OptionData
        {
            get
            {
                return _optionData;
            }
            set
            {
                _optionData = value;
                // Checked is taken from IsSelected before Text is set, and the recommended suffix
                // is added only after the plain text.
                this.Checked = value.IsSelected;
                this.Text = value.Text;
                this.Tag = value;

                if (CommonFunctions.ContainsValue(_optionData.Text, RecommendedAnswerList))
                {
                    this.Text = this.Text + RecommendedText;
                }


                if (value != null)
                {
                    // The tooltip is given the option text without the recommended suffix.
                    CommonFunctions.SetToolTipForWiderControl(this, value.Text);
                }
            }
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// With UseMnemonic false, an ampersand in the option text is shown as written instead of
        /// marking an access key.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoSize = true;
            this.UseMnemonic = false;
        }
    }
}
