using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using RunProgressBar;
using Xunit;

namespace RunProgressBar.Tests
{
    public class ProgressBarTests
    {
        static ProgressBarTests()
        {
            // Mono's native file watcher gets no events on these machines; its managed (polling) one does.
            Environment.SetEnvironmentVariable("MONO_MANAGED_WATCHER", "1");
        }

        /// <summary>
        /// The watcher looks for the product folder under the Tmp variable, so each test points it
        /// at its own new folder.
        /// </summary>
        private static string NewTmp()
        {
            string tmp = Path.Combine(Path.GetTempPath(), "rpb" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tmp);
            Environment.SetEnvironmentVariable("Tmp", tmp);
            return tmp;
        }

        [Fact]
        public void Window_follows_the_product_folder_filling_up_and_closes_when_all_files_are_there()
        {
            string tmp = NewTmp();
            string folder = Path.Combine(tmp, "PC1");
            Directory.CreateDirectory(folder);

            Form1 f = new Form1(2, "PC1");
            f.StartBackgroundThread();
            // The files arrive 1.5 s apart so the window shows progress. Application.Run returns
            // once the form closes after the second file.
            Task.Run(() =>
            {
                Thread.Sleep(1500);
                File.WriteAllText(Path.Combine(folder, "a.cab"), "a");
                Thread.Sleep(1500);
                File.WriteAllText(Path.Combine(folder, "b.cab"), "b");
            });
            Application.Run(f);

            Assert.False(f.Visible);
            Assert.Equal("100% of files extracted.", f.label1.Text);
            Directory.Delete(tmp, true);
        }

        [Fact]
        public void Watching_ends_at_once_when_all_files_are_already_there()
        {
            string tmp = NewTmp();
            string folder = Path.Combine(tmp, "PC2");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "a.cab"), "a");
            File.WriteAllText(Path.Combine(folder, "b.cab"), "b");
            Form1 f = new Form1(2, "PC2");

            // The watch runs on a worker so that Wait can time out and fail the test if watching
            // never ends.
            Task watch = Task.Run(() => new DoWork().WatchTempFolder(f, 2, "PC2"));

            Assert.True(watch.Wait(5000));
            Directory.Delete(tmp, true);
        }

        [Fact]
        public void Watching_ends_at_once_when_the_product_folder_is_absent()
        {
            string tmp = NewTmp();
            Form1 f = new Form1(5, "NoSuchCode");

            Task watch = Task.Run(() => new DoWork().WatchTempFolder(f, 5, "NoSuchCode"));

            Assert.True(watch.Wait(5000));
            // With no folder, the label is never set.
            Assert.Equal("", f.label1.Text);
            Directory.Delete(tmp, true);
        }
    }
}
