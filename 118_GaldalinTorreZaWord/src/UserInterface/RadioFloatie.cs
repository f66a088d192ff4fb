/*
 * A single-select floatie shows one radio button per option from the business object's mnemonic
 * list and pre-selects the option already in its answer, matching without regard to case. It sizes
 * the form the same way as the check-box floatie, but without the extra 2 pixels in the height. A
 * zero-sized button is added to the panel before the options, and its focus loss runs the base
 * save check and then hides it. Clicking a button unchecks every other one, and FloatieAnswer
 * returns the tag of the first checked button only, so at most one value is saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Word.BusinessLogic;
namespace Galdalin.TorreZa.Word.UserInterface
{
#region Code Snippet - RadioFloatie
  public class RadioFloatie : BaseFloatie
  {
    /// <summary>
    /// Kept in display order; FloatieAnswer and RadioButton_Click walk this list.
    /// </summary>
    List<RadioButton> m_RadioButtons = new List<RadioButton>();
    /// <summary>
    /// Y position for the next radio button and the total content height, starting with a 2-pixel
    /// top margin.
    /// </summary>
    int m_nHeight = 2;
    int m_nMaxWidth = 0;
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Zero-sized button with the same key handling as the options; its focus loss goes through
    /// OnHiddenButtonLostFocus.
    /// </summary>
    private Button m_HiddenButton;
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Text = "RadioFloatie";
    }

    #endregion
    /// <summary>
    /// Stops at the first checked button, so the list holds one tag, or none when nothing is
    /// checked.
    /// </summary>
    protected override ArrayList FloatieAnswer
    {
      get
      {
        ArrayList answer = new ArrayList();
        foreach(RadioButton rb in m_RadioButtons)
        {
          if (rb.Checked) 
          {
            answer.Add(rb.Tag);
            break;
          }
        }
        return answer;
      }
    }
    public RadioFloatie(Floatie floatieBL)
      : base(floatieBL)
    {
      using (FunctionTimer ft = new FunctionTimer())
      {
        try
        {
          InitializeComponent();
          ArrayList FloatieMnemoicsList = floatieBL.FloatieMnemoicsList;
          ArrayList answerList = new ArrayList();
          // Uppercased answers, so a stored answer matches an option text that differs only in
          // case.
          for (int i = 0; i < floatieBL.FloatieAnswer.Count; i++)
          {
            answerList.Add(floatieBL.FloatieAnswer[i].ToString().ToUpper());
          }
          this.SuspendLayout();

          // Created before the options, so it is the first control in m_Panel.
          m_HiddenButton = new Button();
          m_HiddenButton.Left = 0;
          m_HiddenButton.Top = 0;
          m_HiddenButton.Width = 0;
          m_HiddenButton.Height = 0;
          m_HiddenButton.PreviewKeyDown += new PreviewKeyDownEventHandler(this.OnPreviewKeyDown);
          m_HiddenButton.LostFocus += new EventHandler(this.OnHiddenButtonLostFocus);
          m_Panel.Controls.Add(m_HiddenButton);

          for (int i = 0; i < FloatieMnemoicsList.Count; i++)
          {
            if (answerList.Contains(((FloatieStrings)FloatieMnemoicsList[i]).text.ToUpper()))
            {
              AddRadioButton((FloatieStrings)FloatieMnemoicsList[i], true);
            }
            else
            {
              AddRadioButton((FloatieStrings)FloatieMnemoicsList[i], false);
            }
          }
          
          // Example: the widest button is 200, so the form is 216 wide; wider than 300 gives 316.
          if (m_nMaxWidth > m_MaxWidth)
          {
            this.Width = 316;  // m_MaxWidth plus 8 for the
                               // floatie border and 8 for the radiobutton border
          }
          else
          {
            this.Width = m_nMaxWidth + 16;
          }
          if (FloatieMnemoicsList.Count > 7) // max reasonable number of floatie options
          {
            this.Height = 142;
            this.Width += 20;   // if too many options, inc width for scroll bar
          }
          else
          {
            // Example: four 17-pixel buttons give m_nHeight 2+68=70, so the form is 86 high.
            this.Height = m_nHeight + 16; //for the floatie border
          }
          // Layout resumes only after the width and height are set.
          this.ResumeLayout();
        }
        catch (System.Exception e)
        {
          GaldalinTrace.WriteException(e);
          throw;
        }
      }
    }

    /// <summary>
    /// The button shows mnemonicText and carries text in Tag; Click, key and focus handlers are all
    /// attached before it joins the panel.
    /// </summary>
    private void AddRadioButton(FloatieStrings fString, bool bSelected)
    {
      using (FunctionTimer ft = new FunctionTimer())
      {
        try
        {
          RadioButton rb = new RadioButton();
          rb.Text = fString.mnemonicText;
          rb.Tag = fString.text;
          rb.AutoSize = true;
          rb.Top = m_nHeight;
          rb.Checked = bSelected;
          rb.TabStop = true;
          rb.Click += new EventHandler(this.RadioButton_Click);
          rb.PreviewKeyDown += new PreviewKeyDownEventHandler(this.OnPreviewKeyDown);
          rb.LostFocus += new EventHandler(this.OnLostFocus);
          m_Panel.Controls.Add(rb);
          m_RadioButtons.Add(rb);
          // Makes the pre-selected button the active control rather than the hidden button or the
          // first option.
          if (bSelected) rb.Select();

          // Wrapping example: width 620 and height 17 give 3 lines, so the height becomes
          // 3*12+5=41 and the width becomes 300.
          if (rb.Width > m_MaxWidth)
          {
            int nLines = (int)(System.Math.Ceiling(rb.Width / 300.0f)); //calculate number of lines, if wider
            int nHeight = rb.Height;                                    //than m_MaxWidth
            rb.AutoSize = false;
            rb.Height = nLines * (nHeight-5) + 5; // shorten line spacing for extra lines
            rb.Width = m_MaxWidth;
          }
          m_nHeight += rb.Height; //accumulate total height
          if (rb.Width > m_nMaxWidth)
          {
            m_nMaxWidth = rb.Width;
          }
        }
        catch (System.Exception e)
        {
          GaldalinTrace.WriteException(e);
          throw;
        }
      }
    }
    /// <summary>
    /// Clears every other checked button so only the clicked one stays checked, which keeps
    /// FloatieAnswer to the user's last choice.
    /// </summary>
    private void RadioButton_Click(object sender, EventArgs e)
    {
      using (FunctionTimer ft = new FunctionTimer())
      {
        try
        {
          foreach (RadioButton rb in m_RadioButtons)
          {
            if (rb != sender as RadioButton && rb.Checked)
            {
              rb.Checked = false; //clear other radiobuttons that are set
            }
          }
          Win32API.UpdateWindow(this.Handle); //update window to set up OnHiddenButtonLostFocus
        }
        catch (System.Exception ex)
        {
          GaldalinTrace.WriteException(ex);
          throw;
        }
      }
    }
    /// <summary>
    /// Runs the base check first, which saves only if no close is under way and the form is
    /// inactive; the button is then hidden so it cannot take focus again.
    /// </summary>
    protected void OnHiddenButtonLostFocus(object sender, EventArgs e)
    {
      using (FunctionTimer ft = new FunctionTimer(TraceProfile.High))
      {
        try
        {
          this.OnLostFocus(sender, e);
          m_HiddenButton.Visible = false;
        }
        catch(System.Exception ex)
        {
          GaldalinTrace.WriteException(ex);
          throw;
        }
      }
    }
    #endregion
  }
}
