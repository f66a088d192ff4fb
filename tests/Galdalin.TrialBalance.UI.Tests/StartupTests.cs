using System;
using System.Linq;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.Forms;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;
using Xunit;

// The forms of these tests share WinForms' one list of open forms and Mono's message queue: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galdalin.TrialBalance.UI.Tests
{
    public class StartupTests
    {
        [Fact]
        public void Starting_the_UI_as_the_TB_commands_do_wires_the_error_dialogs_and_the_progress_bar()
        {
            // 035's and 085's start-up hand 129's start-up to the infrastructure's Startup, with the parts below it.
            Startup.Start(new IStartup[] { UI.Config.AssemblyStartup.Instance, Infrastructure.Config.AssemblyStartup.Instance });
            UI.Config.AssemblyStartup.Instance.Start();   // a second start is a no-op

            Assert.Equal(typeof(FormCustom1ButtonError), DelegateInstances.Custom1ButtonError.Method.DeclaringType);
            Assert.Equal(typeof(FormCustom2ButtonError), DelegateInstances.Custom2ButtonError.Method.DeclaringType);
            Assert.Equal(typeof(FormCustom3ButtonError), DelegateInstances.Custom3ButtonError.Method.DeclaringType);

            // The legacy reports (103) ask for a progress bar through the factory the start-up set.
            var bar = DelegateInstances.ProgressBarFactory();
            Assert.IsType<ProgressBarOrchestrator>(bar);
            Assert.NotSame(bar, DelegateInstances.ProgressBarFactory());
            bar.ShowBar();
            bar.UpdateBar(150);   // the view keeps the bar within 0..100
            var shown = Application.OpenForms.Cast<Form>().Single(f => f is MVP.Views.ProgressBarView);
            Assert.Equal(100, shown.Controls.OfType<ProgressBar>().Single().Value);
            bar.UnloadBar();
            Assert.DoesNotContain(shown, Application.OpenForms.Cast<Form>());
        }
    }
}
