using System;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.Binder.Template;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.BL.Features.FileEncryptionCompression;
using Galdalin.Engagement.Infrastructure.Guids;
using Xunit;

namespace Galdalin.Engagement.BL.Tests
{
    public class TemplateCopyTests
    {
        /// <summary>
        /// The compressor throws, and the builder must turn that into a failed result carrying the
        /// exception's message instead of letting it escape.
        /// </summary>
        [Fact]
        public void FailedEncryptionForACentralBinderIsNotReportedAsSuccess()
        {
            var binder = new SelectedBinder("server-1", new FileRoomGuid(Guid.NewGuid()), new BinderGuid(Guid.NewGuid()),
                new StaffGuid(Guid.NewGuid()), true, @"C:\Workpapers");
            var request = new AddTemplatesToBinderRequest { TargetBinder = binder, LocalMachineName = "pc-1" };
            var template = new TemplateAddProperties
            {
                TemplateProperties = new TemplateProperties("Cash", @"C:\Templates\Cash.xlsx", WorkpaperType.Manual),
                SourceFileExtension = "xlsx"
            };

            var copy = new CopyOverWriteFileRequestBuilder(new ThrowingCompressor(), new PathWrapper())
                .BuildCopyTemplateFileRequest(request, template);

            Assert.False(copy.ActionResult.Success);
            Assert.Equal("disk full", copy.ActionResult.ExceptionText);
        }

        /// <summary>
        /// Stands for an encryption that fails. Every call throws with a fixed message that the
        /// test then looks for in the result.
        /// </summary>
        private class ThrowingCompressor : IFileEncryptedCompressor
        {
            public EncryptedCompressFileResult BuildFromSourceFile(EncryptCompressRequest encryptCompressRequest)
            {
                throw new InvalidOperationException("disk full");
            }
        }
    }
}
