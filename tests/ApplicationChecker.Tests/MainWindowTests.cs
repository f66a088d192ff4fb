using System.Linq;
using AppCheckerUI;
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
    }
}
