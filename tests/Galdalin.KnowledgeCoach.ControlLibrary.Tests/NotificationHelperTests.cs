using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Xunit;

public class NotificationHelperTests
{
    // A notification file that is whole but not XML can never be read: the change is given up (no notification) instead of
    // being retried forever on the watcher's event thread.
    [Fact]
    public void Change_to_a_file_that_is_not_xml_ends_without_a_notification()
    {
        var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        try
        {
            File.WriteAllText(Path.Combine(folder, "PS_1.xml"), "<Notification Refresh=\"true\"");
            var helper = new NotificationHelper("PS_1.xml", folder);
            var notified = false;
            helper.Notified += () => notified = true;
            var handler = typeof(NotificationHelper).GetMethod("OnAutoRefreshNotificationFileChanged", BindingFlags.NonPublic | BindingFlags.Instance);

            using (var watcher = new FileSystemWatcher(folder, "PS_1.xml"))
            {
                var change = Task.Run(() => handler.Invoke(helper, new object[] { watcher, new FileSystemEventArgs(WatcherChangeTypes.Changed, folder, "PS_1.xml") }));

                Assert.True(change.Wait(TimeSpan.FromSeconds(10)), "the change handler is still retrying the file");
                Assert.False(notified);
            }
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }
}
