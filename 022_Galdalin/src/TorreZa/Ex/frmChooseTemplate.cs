using System.Windows.Forms;

namespace Galdalin.TorreZa.Ex
{
  /// <summary>
  /// The dialog WrapperCompareKTWorkpapers.DiscoverLatestTemplate shows when more than one newer template is
  /// discovered for a workpaper: the user picks one (shown as the discovered list shows it, file name and folder)
  /// and OK returns it as SelectedKTTemplateInfo.
  /// </summary>
  public class frmChooseTemplate : Form
  {
    private readonly ListBox m_lstTemplates = new ListBox();

    public frmChooseTemplate(DiscoveredKTTemplateList discoveredTemplates)
    {
      Text = "Choose Template";
      ClientSize = new System.Drawing.Size(480, 240);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MinimizeBox = MaximizeBox = false;
      StartPosition = FormStartPosition.CenterScreen;

      m_lstTemplates.SetBounds(12, 12, 456, 180);
      m_lstTemplates.Format += (sender, e) => e.Value = System.IO.Path.GetFileNameWithoutExtension(((KTTemplateInfo)e.ListItem).FullPath)
        + @"\" + System.IO.Path.GetDirectoryName(((KTTemplateInfo)e.ListItem).FullPath);
      m_lstTemplates.Items.AddRange(discoveredTemplates.ToArray());
      m_lstTemplates.SelectedIndex = 0;

      Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
      btnOK.SetBounds(312, 204, 75, 24);
      Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
      btnCancel.SetBounds(393, 204, 75, 24);
      AcceptButton = btnOK;
      CancelButton = btnCancel;
      Controls.AddRange(new Control[] { m_lstTemplates, btnOK, btnCancel });
    }

    /// <summary>The template chosen in the list.</summary>
    public KTTemplateInfo SelectedKTTemplateInfo
    {
      get { return (KTTemplateInfo)m_lstTemplates.SelectedItem; }
    }
  }
}
