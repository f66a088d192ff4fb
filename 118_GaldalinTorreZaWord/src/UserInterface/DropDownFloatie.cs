/*
 * A floatie that shows one drop-down list of the choices supplied by its Floatie business object
 * and reports the chosen entry back as its answer. The constructor builds and sizes the combo box
 * inside the base panel, binds it to the choice list and preselects any answer saved earlier.
 * FloatieAnswer turns the current selection into a list with zero or one string.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Word.BusinessLogic;

namespace Galdalin.TorreZa.Word.UserInterface
{
    public class DropDownFloatie : BaseFloatie
    {
        #region Designer Code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "DropDownFloatie";
        }
        #endregion

        #endregion Designer Code

        /// <summary>
        /// Created with the instance and added to the base class's panel in the constructor.
        /// </summary>
        private ComboBox m_ComboBox = new ComboBox();

        public DropDownFloatie(Floatie floatieBL) : base(floatieBL)
        {
            // Construction is timed, and any exception is traced before it is rethrown to the
            // caller.
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    InitializeComponent();
                    this.SuspendLayout();

                    m_ComboBox.Margin = new Padding(0);
                    m_ComboBox.Top = 2;
                    m_ComboBox.Width = 200;
                    m_ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                    // Key handling and focus loss are routed to handlers defined on this class or
                    // its base.
                    m_ComboBox.PreviewKeyDown += new PreviewKeyDownEventHandler(OnPreviewKeyDown);
                    m_ComboBox.LostFocus += new EventHandler(OnLostFocus);
                    m_Panel.Controls.Add(m_ComboBox);

                    this.ResumeLayout();

                    ArrayList floatieList, answerList;
                    floatieList = floatieBL.FloatieList;
                    answerList = floatieBL.FloatieAnswer;

                    m_ComboBox.DataSource = floatieList;
                    // Binding a list selects its first item, so the selection is cleared before
                    // any saved answer is applied.
                    m_ComboBox.SelectedIndex = -1;
                    if (answerList[0].ToString() != string.Empty)
                    {
                        // FindStringExact returns -1 when the saved text matches no entry, which
                        // leaves nothing selected.
                        m_ComboBox.SelectedIndex = m_ComboBox.FindStringExact(answerList[0].ToString());
                    }

                    // 216 leaves 16 pixels beside the 200-pixel combo box; the height adds the
                    // 2-pixel top offset and 16 more, for example 21 + 2 + 16 = 39.
                    this.Width = 216;
                    this.Height = m_ComboBox.Height + 2 + 16;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        protected override ArrayList FloatieAnswer
        {
            get
            {
                // Empty when nothing is selected; otherwise it holds one string, taken from
                // SelectedValue, which is the bound item itself when no ValueMember is set.
                ArrayList answerList = new ArrayList();
                if (m_ComboBox.SelectedIndex != -1)
                    answerList.Add(m_ComboBox.SelectedValue.ToString());
                return answerList;
            }
        }
    }
}
