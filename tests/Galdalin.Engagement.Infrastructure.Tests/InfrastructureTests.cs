using System;
using System.Diagnostics;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Enums;
using Galdalin.Engagement.Infrastructure.Guids;
using Xunit;

namespace Galdalin.Engagement.Infrastructure.Tests
{
    public class AutoAppProxyTests
    {
        [Fact]
        public void WithNoEngagementProgramRunningTheProxyAnswersEmpty()
        {
            // With no engagement program to ask, each query falls back to an empty answer: false,
            // an invalid id or empty text.
            Assert.False(AutoAppProxy.DoesFileroomFrameWindowExist());
            Assert.False(AutoAppProxy.GetLogonStaffGuid().IsValid);
            Assert.False(AutoAppProxy.GetLogonLocalFileRoomGuid().IsValid);
            Assert.Equal(string.Empty, AutoAppProxy.GetLogonSqlComputerName());
            // The freeze call still reports true when no program answers.
            Assert.True(AutoAppProxy.SetFreezeUnfreezeWorkpaper(new BinderGuid(Guid.NewGuid()), new WorkpaperGuid(Guid.NewGuid()), true));
        }
    }

    public class GuidTests
    {
        private const string Text = "7fc705ec-e9e9-4e04-b776-9e3de0c334a4";

        [Theory]
        [InlineData("{7FC705EC-E9E9-4E04-B776-9E3DE0C334A4}")]
        [InlineData("7fc705ece9e94e04b7769e3de0c334a4")]
        public void AnyTextFormOfTheSameGuidIsTheSameId(string other)
        {
            // Text converts to the id implicitly.
            StaffGuid a = Text;
            StaffGuid b = other;

            // Braces, letter case and hyphens do not matter. Equal ids have equal hashes and also
            // equal the plain Guid.
            Assert.True(a.Equals(b));
            Assert.True(a.Equals(new Guid(Text)));
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
            // Converting back gives the lower-case, hyphenated form inside braces.
            Assert.Equal("{" + Text + "}", (string)a);
        }

        [Theory]
        [InlineData("not a guid")]
        [InlineData(null)]
        public void TextThatIsNoGuidGivesAnInvalidEmptyId(string text)
        {
            // Unparseable or null text gives an invalid id holding Guid.Empty instead of throwing.
            StaffGuid id = text;

            Assert.False(id.IsValid);
            Assert.Equal(Guid.Empty, id.Guid);
        }
    }

    public class ProcessSignatureTests
    {
        [Fact]
        public void SignaturesMatchOnlyForTheSameProcess()
        {
            var current = Process.GetCurrentProcess();

            // Two Process objects for the same id match, and two null signatures match each other.
            // A real process never matches a null process or a null object.
            Assert.True(new ProcessSignature(current).Equals(new ProcessSignature(Process.GetProcessById(current.Id))));
            Assert.True(new ProcessSignature(null).Equals(new ProcessSignature(null)));
            Assert.False(new ProcessSignature(current).Equals(new ProcessSignature(null)));
            Assert.False(new ProcessSignature(current).Equals(null));
        }
    }

    public class EnumExtensionsTests
    {
        [Fact]
        public void OnlyNamedValuesAreDefined()
        {
            Assert.True(SignOffPerson.Preparer.IsDefined());
            // A cast of a number that has no name is not defined.
            Assert.False(((SignOffPerson)12345).IsDefined());
        }
    }

    public class ApplicationEntryPointTests
    {
        [Fact]
        public void RethrowAlwaysHandsTheExceptionToTheCaller()
        {
            Action fail = () => throw new InvalidOperationException("x");

            // Rethrow.Always hands the exception to the caller, and Rethrow.Never swallows it.
            // Show.Never keeps any dialog from appearing during the test.
            Assert.Throws<InvalidOperationException>(() => ApplicationEntryPoint.Invoke(fail,
                ConfigurableExceptionHandler.Show.Never, ConfigurableExceptionHandler.Rethrow.Always));
            ApplicationEntryPoint.Invoke(fail, ConfigurableExceptionHandler.Show.Never, ConfigurableExceptionHandler.Rethrow.Never);
        }
    }

    public class DisplayableExceptionTests
    {
        [Fact]
        public void AnExceptionWithoutMessageShowsNothing()
        {
            // With an empty message nothing is shown and the call returns 0.
            Assert.Equal(0, new DisplayableException(string.Empty).DisplayErrorMessage());
        }
    }
}
