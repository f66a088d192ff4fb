using System;
using Galdalin.TrialBalance.Reports.Engagement;
using Xunit;

namespace Galdalin.TrialBalance.Reports.Engagement.Tests
{
    public class WMManagerTests
    {
        [Fact]
        public void PeriodDateFailsWhenTheEngagementProgramIsNotThere()
        {
            // The binder dates come from the engagement program's automation server, which no machine here has.
            Assert.ThrowsAny<Exception>(() => WMManager.CPEDate("6f1c7a52-7a3e-4f0e-9b7e-2d0c1a9e4b11"));
        }

        [Theory]
        // The binder is the folder holding the workpaper, named by its braced guid.
        [InlineData(@"C:\Bins\{6F1C7A52-7A3E-4F0E-9B7E-2D0C1A9E4B11}\{0A1B2C3D-0000-0000-0000-000000000001}.xlsx", "6F1C7A52-7A3E-4F0E-9B7E-2D0C1A9E4B11")]
        // Any other folder name is no binder.
        [InlineData(@"C:\Bins\Binder1\{0A1B2C3D-0000-0000-0000-000000000001}.xlsx", "")]
        [InlineData("book.xlsx", "")]
        public void BinderGuidIsTheBracedFolderName(string path, string expected)
        {
            Assert.Equal(expected, WMManager.GetBinderGUID(path));
        }

        [Fact]
        public void WorkpaperGuidIsTheFileNameWithoutBraces()
        {
            // Forward slashes: the framework's own path parsing is platform-bound (Mono on Linux splits on '/' only).
            Assert.Equal("0A1B2C3D-0000-0000-0000-000000000001", WMManager.GetWorkpaperGUID("C:/Bins/{6F1C7A52-7A3E-4F0E-9B7E-2D0C1A9E4B11}/{0A1B2C3D-0000-0000-0000-000000000001}.xlsx"));
        }
    }
}
