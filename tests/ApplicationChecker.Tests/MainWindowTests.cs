using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AppCheckerUI;
using AppCheckerUI.ViewModels;
using Microsoft.Win32;
using Xunit;

namespace ApplicationChecker.Tests
{
    public class MainWindowTests
    {
        // Job: with no argument the program opens its window, its help button drawn from the program's images.
        [Fact]
        public void MainWindowOpensWithTheProgramsImages()
        {
            using (var form = new FrmMain())
            {
                Assert.NotNull(form.Controls.Find("btnHelp", true).Single().BackgroundImage);
            }
        }

        // The polling thread checks the ports: on a terminal server the SQL row's N/A image is set on the window's thread.
        [Fact]
        public void SqlPortRowOfATerminalServerIsSetOnTheWindowsThread()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WOW6432Node\SelvaRenENGAGEMENT30\WM"))
                key.SetValue("LocalDBServer", "OTHERSERVER");
            try
            {
                using (var pictureBox = new PictureBox())
                {
                    pictureBox.CreateControl();
                    int imageThread = 0;
                    pictureBox.BackgroundImageChanged += (s, e) => imageThread = Thread.CurrentThread.ManagedThreadId;
                    var done = new ManualResetEvent(false);
                    ThreadPool.QueueUserWorkItem(a => { try { PortsViewModel.AreSqlServerPortsOpen(pictureBox); } finally { done.Set(); } });
                    while (!done.WaitOne(10))
                        Application.DoEvents();

                    Assert.Equal(Thread.CurrentThread.ManagedThreadId, imageThread);
                }
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\WOW6432Node\SelvaRenENGAGEMENT30");
            }
        }
    }
}
