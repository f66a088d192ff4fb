/*
 * Drives the main dialog for resetting and configuring networking settings. On load it centres
 * itself and checks that a string value exists under REG_KEY_APP_PATH_WM in HKLM, and closes when
 * that value is missing or empty. Three check boxes choose which cleanups the Delete button runs:
 * host-file purging goes through HostFileFeature and SQL cleanups through SqlFeature. The other
 * buttons open modal dialogs.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using GaldalinConfigUtil.Properties;

namespace GaldalinConfigUtil
{
  public partial class Form1 : Form
  {
    /// <summary>
    /// Caption for every message box this form shows; it is set once in the constructor from
    /// resources.
    /// </summary>
    public readonly string Title;
    // ReSharper disable once InconsistentNaming
    internal const string REG_KEY_APP_PATH_WM = @"Software\SelvaRenEngagement30\WM";
    // ReSharper disable once InconsistentNaming
    internal const string REG_SUBKEY_APP_PATH = "AppPath";
    /// <summary>
    /// Set once a LoadData attempt finishes without throwing, so later Load events skip the
    /// registry check; an exception leaves it false, so the check runs again next time.
    /// </summary>
    private bool dataIsLoaded;

    public Form1()
    {
      using (var traceTime = new FunctionTimer("Form1()"))
      {
        GaldalinTrace.WriteLine("Form1 SetThreadCulture 1");
        // Runs before InitializeComponent and the resource reads below, so they happen after the
        // thread culture is set.
        GaldalinResManager.SetThreadCulture();
        GaldalinTrace.WriteLine("Form1 SetThreadCulture 2");
        InitializeComponent();
        Title = Resources.Form1_Text;
        label13.Text = Resources.DetectOtherMachineRunning_Text;
      }
    }

    /// <summary>
    /// Returns false instead of throwing, after tracing the exception and showing its message, so
    /// callers only need to log the result.
    /// </summary>
    public bool PurgeHostHostsFile()
    {
      try
      {
        HostFileFeature.PurgeHostHostsFile();
        return true;
      }
      catch (Exception exc)
      {
        GaldalinTrace.WriteException(exc);
        MessageBox.Show(this, exc.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return false;
      }
    }

    internal void LoadData()
    {
      using (var traceTime = new FunctionTimer("LoadData"))
      {
        if (!dataIsLoaded)
        {
          try
          {
            CenterToScreen();
            var (isValueRead, value, _) = RegistryHelper.ReadRegistryKeyValue(Registry.LocalMachine, REG_KEY_APP_PATH_WM, REG_SUBKEY_APP_PATH, RegistryValueKind.String);
            // Close does not end this method, so the code after it still runs and the flag is
            // still set.
            if (!isValueRead) { Close(); }
            if (value.Length == 0) { Close(); }
            dataIsLoaded = true;
          }
          catch (Exception exc)
          {
            // Exceptions here are only traced, not shown to the user.
            GaldalinTrace.WriteException(exc);
          }
        }
      }
    }

    private void btnAutoDetect_Click(object sender, EventArgs e)
    {
      try
      {
        var x = new AutoDetectHosts();
        x.ShowDialog();
      }
      catch (Exception exc)
      {
        GaldalinTrace.WriteException(exc);
        MessageBox.Show(this, exc.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void buttonConfigure_Click(object sender, EventArgs e)
    {
      ManualConfig x = new ManualConfig();
      x.ShowDialog();
    }

    private void buttonDeleteCache_Click(object sender, EventArgs e)
    {
      // Each checked cleanup runs on its own: a zero count or a failure is only traced and does
      // not stop the next cleanup.
      if (checkBoxDeleteLastConnect.Checked)
        if (SqlFeature.DeleteSqlLastConnectEntries(this) == 0)
        {
          GaldalinTrace.WriteLine("No sql entries deleted");
        }

      if (checkBoxDeleteHostEntries.Checked)
        if (!PurgeHostHostsFile())
        {
          GaldalinTrace.WriteLine("Host file failed to purge");
        }

      if (checkBoxDeleteSQLAliases.Checked)
        if (SqlFeature.DeleteSqlAliases(this) < 0)
        {
          GaldalinTrace.WriteLine("Sql Aliases failed to delete");
        }

      // The confirmation appears whatever the cleanups above returned.
      var strMsg = Resources.SettingDeleted_Text;
      MessageBox.Show(this, strMsg, Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }

    private void checkBoxDeleteHostEntries_CheckedChanged(object sender, EventArgs e)
    {
      EnableDelete();
    }

    private void checkBoxDeleteLastConnect_CheckedChanged(object sender, EventArgs e)
    {
      EnableDelete();
    }

    private void checkBoxDeleteSQLAliases_CheckedChanged(object sender, EventArgs e)
    {
      EnableDelete();
    }

    private void EnableDelete()
    {
      // All three boxes start checked in the designer, so the button starts enabled.
      buttonDeleteCache.Enabled = checkBoxDeleteSQLAliases.Checked || checkBoxDeleteLastConnect.Checked || checkBoxDeleteHostEntries.Checked;
    }

    private void Form1_Load(object sender, EventArgs e)
    {
      Text = Resources.Form1_Text;
      LoadData();
    }
  }
}
