using Galdalin.TrialBalance.UI.Properties;
using System;
using Infragistics.Win.UltraWinGrid;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.Common.UpgradeHelpers.VB6;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
  public partial class TBLinkInsertView : TBLinkInsertView_Base, Galdalin.TrialBalance.UI.MVP.IViews.ITBLinkInsertView, Galdalin.TrialBalance.UI.MVP.IViews.IGenericBaseView<Galdalin.TrialBalance.UI.MVP.Presenters.TBLinkInsertPresenter>
  {
    
    private void TBLinkInsertView_Closing(object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
    {
      
      try
      {
        _presenter.HandleClose(eventArgs.CloseReason <= System.Windows.Forms.CloseReason.UserClosing);
      }
      catch (Exception ex)
      {
      }

    }
    private void InsertButton_Click(object eventSender, System.EventArgs eventArgs)
    {
      
      try
      {
        _presenter.HandleInsert();
      }
      catch (Exception ex)
      {
        System.Windows.Forms.MessageBox.Show(this, ex.Message, this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
      }

    }
    private void ClearButton_Click(object eventSender, System.EventArgs eventArgs)
    {
      
      try
      {
        _presenter.HandleClear();
      }
      catch (Exception ex)
      {
      }

    }
    private void SaveButton_Click(object eventSender, System.EventArgs eventArgs)
    {
      
      try
      {
        _presenter.HandleSave(this);
      }
      catch (Exception ex)
      {
        System.Windows.Forms.MessageBox.Show(this, ex.Message, this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
      }

    }
    private void OpenButton_Click(object eventSender, System.EventArgs eventArgs)
    {
      
      try
      {
        _presenter.HandleOpen(this);
      }
      catch (Exception ex)
      {
      }

    }
    private void PasteButton_Click(object eventSender, System.EventArgs eventArgs)
    {
      
      try
      {
        _presenter.HandlePaste();
      }
      catch (Galdalin.TrialBalance.Infrastructure.ErrorMessageException ex)
      {

        ex.DisplayErrorMessage();
      }
      catch (Exception ex)
      {
      }

    }

    private void CloseButton_Click(object eventSender, System.EventArgs eventArgs)
    {
      this.Close();
    }
    private void HelpButton_Click(object eventSender, System.EventArgs eventArgs)
    {
      Galdalin.CommonLibrary.HTML5Help.Html5Help.GetHelpTopic(Galdalin.CommonLibrary.HTML5Help.Html5Help.GetMainHelpPath, 221);
    }

    private void TBLinkInsertView_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
    {
      Galdalin.CommonLibrary.HTML5Help.Html5Help.GetHelpTopic(Galdalin.CommonLibrary.HTML5Help.Html5Help.GetMainHelpPath, 221);
    }

    private void RoundingOption_CheckStateChanged(object eventSender, System.EventArgs eventArgs)
    {
      
      try
      {
        _presenter.HandleChange_RoundingOption();
      }
      catch (Exception ex)
      {
      }

    }

    private void ActualSignOption_CheckedChanged(object eventSender, System.EventArgs eventArgs)
    {

      try
      {
        if (((System.Windows.Forms.RadioButton)eventSender).Checked)
        {

          _presenter.HandleChange_ActualSignOption();
        }
      }
      catch (Exception ex)
      {
      }

    }
    private void ReverseSignOption_CheckedChanged(object eventSender, System.EventArgs eventArgs)
    {

      try
      {
        if (((System.Windows.Forms.RadioButton)eventSender).Checked)
        {

          _presenter.HandleChange_ReverseSignOption();
        }
      }
      catch (Exception ex)
      {
      }

    }
    private void AbsoluteSignOption_CheckedChanged(object eventSender, System.EventArgs eventArgs)
    {

      try
      {
        if (((System.Windows.Forms.RadioButton)eventSender).Checked)
        {

          _presenter.HandleChange_AbsoluteSignOption();
        }

      }
      catch (Exception ex)
      {
      }

    }
    private void ParanthesisNegativStyle_CheckedChanged(object eventSender, System.EventArgs eventArgs)
    {

      try
      {
        if (((System.Windows.Forms.RadioButton)eventSender).Checked)
        {

          _presenter.HandleChange_ParanthesisNegativStyle();
        }

      }
      catch (Exception ex)
      {
      }

    }
    private void SignBeforeNegativeStyle_CheckedChanged(object eventSender, System.EventArgs eventArgs)
    {

      try
      {
        if (((System.Windows.Forms.RadioButton)eventSender).Checked)
        {
          _presenter.HandleChange_SignBeforeNegativeStyle();
        }

      }
      catch (Exception ex)
      {
      }

    }
    private void SignAfterNegativeStyle_CheckedChanged(object eventSender, System.EventArgs eventArgs)
    {

      try
      {
        if (((System.Windows.Forms.RadioButton)eventSender).Checked)
        {

          _presenter.HandleChange_SignAfterNegativeStyle();
        }

      }
      catch (Exception ex)
      {
      }

    }
    private void ThousandsNumericStyle_CheckedChanged(object eventSender, System.EventArgs eventArgs)
    {

      try
      {
        if (((System.Windows.Forms.RadioButton)eventSender).Checked)
        {

          _presenter.HandleChange_ThousandsNumericStyle();
        }
      }
      catch (Exception ex)
      {
      }

    }
    private void CurrencyNumericStyle_CheckedChanged(object eventSender, System.EventArgs eventArgs)
    {

      try
      {
        if (((System.Windows.Forms.RadioButton)eventSender).Checked)
        {

          _presenter.HandleChange_CurrencyNumericStyle();
        }


      }
      catch (Exception ex)
      {
      }

    }
  }
}
