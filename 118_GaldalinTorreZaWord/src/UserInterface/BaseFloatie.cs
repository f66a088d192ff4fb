/*
 * A borderless pop-up form is placed at a Word range: eight image panels frame a scrollable
 * content panel, and the form closes itself by saving, resetting or cancelling through the Floatie
 * business object. MoveAndShow puts the form's top-left corner at the screen point Word reports
 * for the range and then shows it. Return saves, Tab and Shift+Tab save with a focus direction,
 * Delete resets and Escape cancels; losing focus to another form also saves. The m_bClosing flag
 * is raised before each save or close, so the LostFocus events fired while focus moves or the form
 * closes cannot start a second save. Subclasses fill m_Panel with option controls and override
 * FloatieAnswer to supply the chosen values.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Word.BusinessLogic;
using Galdalin.TorreZa.Word.Common;

namespace Galdalin.TorreZa.Word.UserInterface
{
#region Code Snippet - Base Floatie
  public class BaseFloatie : Form
  {
    /// <summary>
    /// Thickness of the frame; each edge and corner panel in InitializeComponent is 8 pixels on
    /// that side.
    /// </summary>
    protected const int m_BorderWidth = 8;
    /// <summary>
    /// Widest a single option line may be in the subclasses; wider options are wrapped to this
    /// width.
    /// </summary>
    protected const int m_MaxWidth = 300;
    protected System.Windows.Forms.Panel m_Panel;
    /// <summary>
    /// Business object that saves, resets or cancels the answer; when it is null the handlers only
    /// close the form.
    /// </summary>
    protected Floatie m_FloatieBL;
    /// <summary>
    /// True while saving, closing or resetting, so that OnLostFocus does not save again during that time.
    /// </summary>
    private bool m_bClosing;
    private System.ComponentModel.IContainer components;
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// m_Panel sits at (8,8) inside the 8-pixel frame and is anchored on all four sides, so it
    /// stretches with the form while the frame keeps its width; KeyPreview and the PreviewKeyDown
    /// subscription send keys to OnPreviewKeyDown.
    /// </summary>
    private void InitializeComponent()
    {
      System.Windows.Forms.Panel panelBottomLeftCorner;
      System.Windows.Forms.Panel panelLeft;
      System.Windows.Forms.Panel panelRight;
      System.Windows.Forms.Panel panelBottom;
      System.Windows.Forms.Panel panelBottomRightCorner;
      System.Windows.Forms.Panel panelTopRightCorner;
      System.Windows.Forms.Panel panelTop;
      System.Windows.Forms.Panel panelTopLeftCorner;
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseFloatie));
      this.m_Panel = new System.Windows.Forms.Panel();
      panelBottomLeftCorner = new System.Windows.Forms.Panel();
      panelLeft = new System.Windows.Forms.Panel();
      panelRight = new System.Windows.Forms.Panel();
      panelBottom = new System.Windows.Forms.Panel();
      panelBottomRightCorner = new System.Windows.Forms.Panel();
      panelTopRightCorner = new System.Windows.Forms.Panel();
      panelTop = new System.Windows.Forms.Panel();
      panelTopLeftCorner = new System.Windows.Forms.Panel();
      panelBottom.SuspendLayout();
      panelTop.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelBottomLeftCorner
      // 
      panelBottomLeftCorner.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelBottomLeftCorner.BackgroundImage")));
      panelBottomLeftCorner.Dock = System.Windows.Forms.DockStyle.Left;
      panelBottomLeftCorner.Location = new System.Drawing.Point(0, 0);
      panelBottomLeftCorner.Margin = new System.Windows.Forms.Padding(0);
      panelBottomLeftCorner.Name = "panelBottomLeftCorner";
      panelBottomLeftCorner.Size = new System.Drawing.Size(8, 8);
      panelBottomLeftCorner.TabIndex = 0;
      // 
      // panelLeft
      // 
      panelLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelLeft.BackgroundImage")));
      panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
      panelLeft.Location = new System.Drawing.Point(0, 8);
      panelLeft.Name = "panelLeft";
      panelLeft.Size = new System.Drawing.Size(8, 65);
      panelLeft.TabIndex = 8;
      // 
      // panelRight
      // 
      panelRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelRight.BackgroundImage")));
      panelRight.Dock = System.Windows.Forms.DockStyle.Right;
      panelRight.Location = new System.Drawing.Point(164, 8);
      panelRight.Name = "panelRight";
      panelRight.Size = new System.Drawing.Size(8, 65);
      panelRight.TabIndex = 7;
      // 
      // panelBottom
      // 
      panelBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelBottom.BackgroundImage")));
      panelBottom.Controls.Add(panelBottomRightCorner);
      panelBottom.Controls.Add(panelBottomLeftCorner);
      panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      panelBottom.Location = new System.Drawing.Point(0, 73);
      panelBottom.Margin = new System.Windows.Forms.Padding(0);
      panelBottom.Name = "panelBottom";
      panelBottom.Size = new System.Drawing.Size(172, 8);
      panelBottom.TabIndex = 6;
      // 
      // panelBottomRightCorner
      // 
      panelBottomRightCorner.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelBottomRightCorner.BackgroundImage")));
      panelBottomRightCorner.Dock = System.Windows.Forms.DockStyle.Right;
      panelBottomRightCorner.Location = new System.Drawing.Point(164, 0);
      panelBottomRightCorner.Margin = new System.Windows.Forms.Padding(0);
      panelBottomRightCorner.Name = "panelBottomRightCorner";
      panelBottomRightCorner.Size = new System.Drawing.Size(8, 8);
      panelBottomRightCorner.TabIndex = 0;
      // 
      // panelTopRightCorner
      // 
      panelTopRightCorner.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelTopRightCorner.BackgroundImage")));
      panelTopRightCorner.Dock = System.Windows.Forms.DockStyle.Right;
      panelTopRightCorner.Location = new System.Drawing.Point(164, 0);
      panelTopRightCorner.Margin = new System.Windows.Forms.Padding(0);
      panelTopRightCorner.Name = "panelTopRightCorner";
      panelTopRightCorner.Size = new System.Drawing.Size(8, 8);
      panelTopRightCorner.TabIndex = 0;
      // 
      // panelTop
      // 
      panelTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelTop.BackgroundImage")));
      panelTop.Controls.Add(panelTopRightCorner);
      panelTop.Controls.Add(panelTopLeftCorner);
      panelTop.Dock = System.Windows.Forms.DockStyle.Top;
      panelTop.Location = new System.Drawing.Point(0, 0);
      panelTop.Margin = new System.Windows.Forms.Padding(0);
      panelTop.Name = "panelTop";
      panelTop.Size = new System.Drawing.Size(172, 8);
      panelTop.TabIndex = 5;
      // 
      // panelTopLeftCorner
      // 
      panelTopLeftCorner.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelTopLeftCorner.BackgroundImage")));
      panelTopLeftCorner.Dock = System.Windows.Forms.DockStyle.Left;
      panelTopLeftCorner.Location = new System.Drawing.Point(0, 0);
      panelTopLeftCorner.Margin = new System.Windows.Forms.Padding(0);
      panelTopLeftCorner.Name = "panelTopLeftCorner";
      panelTopLeftCorner.Size = new System.Drawing.Size(8, 8);
      panelTopLeftCorner.TabIndex = 0;
      // 
      // m_Panel
      // 
      this.m_Panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_Panel.AutoScroll = true;
      this.m_Panel.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.m_Panel.Location = new System.Drawing.Point(8, 8);
      this.m_Panel.Margin = new System.Windows.Forms.Padding(0);
      this.m_Panel.Name = "m_Panel";
      this.m_Panel.Size = new System.Drawing.Size(156, 65);
      this.m_Panel.TabIndex = 4;
      // 
      // BaseFloatie
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(172, 81);
      this.ControlBox = false;
      this.Controls.Add(panelLeft);
      this.Controls.Add(panelRight);
      this.Controls.Add(panelBottom);
      this.Controls.Add(this.m_Panel);
      this.Controls.Add(panelTop);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "BaseFloatie";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "BaseFloatie";
      this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(OnPreviewKeyDown);
      panelBottom.ResumeLayout(false);
      panelTop.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Empty by default; Save passes whatever this returns to Floatie.Save, so a subclass that does
    /// not override it saves an empty answer.
    /// </summary>
    protected virtual ArrayList FloatieAnswer { get { return new ArrayList(); } }

    public BaseFloatie(Floatie floatieBL)
    {
      using (FunctionTimer ft = new FunctionTimer())
      {
        try
        {
          InitializeComponent();
          // Hooked after InitializeComponent so focus loss on the form itself can trigger the save
          // path.
          this.LostFocus += new EventHandler(OnLostFocus);
          m_FloatieBL = floatieBL;
        }
        catch (System.Exception e)
        {
          GaldalinTrace.WriteException(e);
          throw;
        }
      }
    }
    
    public void MoveAndShow(Microsoft.Office.Interop.Word.Range wdRange)
    {
      using (FunctionTimer ft = new FunctionTimer())
      {
        try
        {
          #region decl
          int x = 0;
          int y = 0;
          int pageWidth = 0;
          int pageHeight = 0;
          #endregion
          // Only x and y are used, and StartPosition is Manual, so the form's top-left corner
          // lands on the point Word reports for the range.
          Globals.ThisDocument.ActiveWindow.GetPoint(out x, out y, out pageWidth, out pageHeight, wdRange);
          this.Top = y;
          this.Left = x;
          using (ScopeTimer st = new ScopeTimer("Show()"))
          {
            this.Show();
          }
        }
        catch (System.Exception e)
        {
          // Errors here are traced but not rethrown, so a failed placement or show leaves the
          // caller running without a visible form.
          GaldalinTrace.WriteException(e);
        }
      }
    }

    /// <summary>
    /// The two flags tell Floatie.Save whether to move focus to the next or previous field after
    /// saving; Word screen updating and alerts stay off until the UsingHelper is disposed.
    /// </summary>
    private void Save(bool bSetFocusToNextTabbableField, bool bSetFocusToPreviousTabbableField)
    {
      using (FunctionTimer ft = new FunctionTimer("bSetFocusToNextTabbableField : " + bSetFocusToNextTabbableField.ToString()))
      {
        try
        {
          using (UsingHelper uh = new UsingHelper(
                                new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed),
                                new WordDisplayAlerts(TempSetting.OffNow_RestoreWhenDisposed)) )
          {
            // Set before the save because moving focus to another field raises LostFocus.
            m_bClosing = true;
            if (m_FloatieBL != null)
            {
              m_FloatieBL.Save(FloatieAnswer, bSetFocusToNextTabbableField, bSetFocusToPreviousTabbableField);
            }
            // Closes even when there is no business object, so the keys always dismiss the form.
            CloseFloatie();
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
    /// If the business object reports a successful reset the form closes; otherwise focus returns
    /// to the form and the flag is cleared, so a later focus loss saves again.
    /// </summary>
    private void Reset()
    {
      using (FunctionTimer ft = new FunctionTimer())
      {
        try
        {
          using (UsingHelper uh = new UsingHelper(
                                new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed),
                                new WordDisplayAlerts(TempSetting.OffNow_RestoreWhenDisposed)) )
          {
            if (m_FloatieBL != null)
            {
              // Raised before the reset call so that any LostFocus fired during it is ignored.
              m_bClosing = true;

              if (m_FloatieBL.ResetCurrentlyOpenFloatie() )
              {
                CloseFloatie();
              }
              else
              {
                this.Focus();
                m_bClosing = false;
              }
            }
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
    /// Discards through Floatie.Cancel and closes; unlike Save and Reset, Word screen updating is
    /// left on.
    /// </summary>
    private void Cancel()
    {
      using (FunctionTimer ft = new FunctionTimer())
      {
        try
        {
          if (m_FloatieBL != null)
            m_FloatieBL.Cancel();
          CloseFloatie();
        }
        catch (System.Exception e)
        {
          GaldalinTrace.WriteException(e);
          throw;
        }
      }
    }
    protected void OnLostFocus(object sender, System.EventArgs e)
    {
      try
      {
        // Saves only when no save or close is under way and this form is no longer the active one,
        // so moving focus between option controls inside the form does not save.
        if (!m_bClosing && this != Form.ActiveForm)
        {
          using (FunctionTimer ft = new FunctionTimer())
          {
            Save(false, false);
          }
        }
      }
      catch (System.Exception ex)
      {
        GaldalinTrace.WriteException(ex);
        throw;
      }
    }

    protected void OnPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      try
      {
        Keys k = e.KeyCode;
        // Return and Tab save and move forward, Shift+Tab saves and moves back, Delete resets,
        // Escape cancels; every other key passes through untouched.
        switch (k)
        {
          case Keys.Return:
            using (FunctionTimer ft = new FunctionTimer(e.KeyCode.ToString()))
            {
              //save just like losing focus
              Save(true, false);
            }
            break;
          case Keys.Delete:
            using (FunctionTimer ft = new FunctionTimer(e.KeyCode.ToString()))
            {
              Reset();
            }
            break;
          case Keys.Escape:
            using (FunctionTimer ft = new FunctionTimer(e.KeyCode.ToString()))
            {
              Cancel();
            }
            break;
          case Keys.Tab:
            if (e.Shift)
            {
              Save(false, true);
            }
            else
            {
              Save(true, false);
            }
            break;
          default: 
            break;
        }
      }
      catch (System.Exception ex)
      {
        GaldalinTrace.WriteException(ex);
        throw;
      }
    }
    #endregion

    /// <summary>
    /// Raises the flag first because Close itself fires LostFocus, which would otherwise call Save
    /// again.
    /// </summary>
    private void CloseFloatie()
    {
      using (FunctionTimer ft = new FunctionTimer())
      {
        m_bClosing = true;
        this.Close();
      }
    }
  }
}
