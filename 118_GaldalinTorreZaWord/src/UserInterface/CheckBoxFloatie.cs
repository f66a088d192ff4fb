/*
 * A multi-select floatie shows one check box per option from the business object's mnemonic list
 * and pre-checks the options already in its answer. Matching ignores case, because both the
 * answers and the option texts are uppercased before they are compared. Each box is stacked below
 * the previous one, and the form's size is worked out from the accumulated height and the widest
 * box. FloatieAnswer returns the Tag (option text) of every checked box, and BaseFloatie.Save
 * hands that list back to the business object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Word.BusinessLogic;
namespace Galdalin.TorreZa.Word.UserInterface
{
#region Code Snippet - CheckboxFloatie
  public class CheckBoxFloatie : BaseFloatie
  {
    List<CheckBox> m_CheckBoxes = new List<CheckBox>();
    /// <summary>
    /// Y position for the next check box, which also becomes the total content height; it starts
    /// with a 2-pixel top margin.
    /// </summary>
    int m_nHeight = 2;
    /// <summary>
    /// A box wider than m_MaxWidth is shrunk to it when wrapped, so this ends at most m_MaxWidth.
    /// </summary>
    int m_nMaxWidth = 0;  // max width of any floatie option, so floatie can be set wide enough
    private System.ComponentModel.IContainer components;
    protected override void Dispose( bool disposing )
    {
      if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );			
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Text = "CheckboxFloatie";
    }

    #endregion
    /// <summary>
    /// Lists the tags of all checked boxes in display order, and an empty list when none is
    /// checked.
    /// </summary>
    protected override ArrayList FloatieAnswer
    {
      get
      {
        ArrayList answer = new ArrayList();
        foreach(CheckBox rb in m_CheckBoxes)
        {
          if (rb.Checked) answer.Add(rb.Tag);
        }
        return answer;
      }
    }
    public CheckBoxFloatie(Floatie floatieBL) : base(floatieBL)
    {
      using (FunctionTimer ft = new FunctionTimer())
      {
        try
        {
          InitializeComponent();
          ArrayList FloatieMnemoicsList = floatieBL.FloatieMnemoicsList;
          ArrayList answerList = new ArrayList();
          // Uppercased copy of the current answers for case-insensitive matching, e.g. answer
          // "yes" pre-checks the option whose text is "Yes".
          for (int i = 0; i < floatieBL.FloatieAnswer.Count; i++)
          {
            answerList.Add(floatieBL.FloatieAnswer[i].ToString().ToUpper());
          }
          this.SuspendLayout();
          for (int i = 0; i < FloatieMnemoicsList.Count; i++)
          {
            if (answerList.Contains(((FloatieStrings)FloatieMnemoicsList[i]).text.ToUpper()))
            {
              AddCheckBox((FloatieStrings)FloatieMnemoicsList[i],true);
            }
            else
            {
              AddCheckBox((FloatieStrings)FloatieMnemoicsList[i], false);
            }
          }
          this.ResumeLayout();
          // Example: the widest box is 120, so the form is 136 wide; anything past 300 gives the
          // fixed 316.
          if (m_nMaxWidth > m_MaxWidth)
          {
            this.Width = 316;  // m_MaxWidth plus 8 for the
                               // floatie border and 8 for the checkbox border
          }
          else
          {
            this.Width = m_nMaxWidth + 16;
          }
          // m_Panel has AutoScroll on, so past seven options a fixed 142-pixel height scrolls
          // instead of growing.
          if (FloatieMnemoicsList.Count > 7) // max reasonable number of floatie options
          {
            this.Height = 142;
            this.Width += 20;   // if too many options, inc width for scroll bar
          }
          else
          {
            // Example: three 17-pixel boxes give m_nHeight 2+51=53, so the form is 53+2+16=71
            // high.
            this.Height = m_nHeight+2+16;  //for the floatie border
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
    /// The box shows mnemonicText but carries text in Tag, which FloatieAnswer returns; the shared
    /// key and focus handlers let Return, Tab, Delete, Escape and focus loss on the box reach the
    /// base form's logic.
    /// </summary>
    private void AddCheckBox(FloatieStrings fStrings, bool bSelected)
    {
      using (FunctionTimer ft = new FunctionTimer())
      {
        try
        {
          CheckBox cb = new CheckBox();
          cb.Text = fStrings.mnemonicText;
          cb.Tag = fStrings.text;
          cb.AutoSize = true;
          cb.Top = m_nHeight;
          cb.Checked = bSelected;
          cb.PreviewKeyDown += new PreviewKeyDownEventHandler(this.OnPreviewKeyDown);
          cb.LostFocus += new EventHandler(this.OnLostFocus);
          m_Panel.Controls.Add(cb);
          m_CheckBoxes.Add(cb);

          // Wrapping example: width 450 and height 17 give 2 lines, so the height becomes
          // 2*(17-5)+5=29 and the width becomes 300.
          if (cb.Width > m_MaxWidth) // max width of one floatie option line
          {
            int nLines = (int)(System.Math.Ceiling(cb.Width / 300.0f)); //calculate number of lines, if wider
                                                                        //than m_MaxWidth
            int nHeight = cb.Height;
            cb.AutoSize = false;
            cb.Height = nLines * (nHeight-5) + 5; // shorten line spacing for extra lines
            cb.Width = m_MaxWidth;  
          }
          // Added after any wrapping, so the next box starts below the wrapped height.
          m_nHeight += cb.Height; //accumulate total height of all checkboxes
          if (cb.Width > m_nMaxWidth)
          {
            m_nMaxWidth = cb.Width;
          }
        }
        catch (System.Exception e)
        {
          GaldalinTrace.WriteException(e);
          throw;
        }
      }
    }
    #endregion
  }
}
