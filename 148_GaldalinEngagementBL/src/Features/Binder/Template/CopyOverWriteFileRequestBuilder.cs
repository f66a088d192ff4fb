/*
 * Builds the CopyFileRequest that places a template file into a binder's workpapers folder. The
 * destination comes from the workpapers path, binder id, template name and source extension. For
 * central binders, files other than tbf, btr and xml first go through the encrypted compressor.
 * The request's source then becomes the produced file, and the destination keeps its folder but
 * takes the produced file's name. If that step fails or throws, the request is returned with the
 * failure recorded in its ActionResult. Otherwise it is marked successful.
 */
using System;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.Engagement.BL.Features.FileEncryptionCompression;
using Galdalin.Engagement.BL.Socket.FileAccess;

namespace Galdalin.Engagement.BL.Features.Binder.Template
{
    public class CopyOverWriteFileRequestBuilder : ICopyOverWriteFileRequestBuilder
    {
        private readonly IFileEncryptedCompressor _encryptedCompressor;
        private readonly IWrapPath _path;

        public CopyOverWriteFileRequestBuilder(IFileEncryptedCompressor encryptedCompressor, IWrapPath path)
        {
            _encryptedCompressor = encryptedCompressor;
            _path = path;
        }
        public CopyFileRequest BuildCopyTemplateFileRequest(AddTemplatesToBinderRequest request,
            TemplateAddProperties templateAddProperties)
        {
            var sourceFileExtension = templateAddProperties.SourceFileExtension;
            var allBinderDirLocation = new TemplaterPathHelper(new PathWrapper()).FullPath(
                request.TargetBinder.WorkpapersPath,
                request.TargetBinder.BinderId, templateAddProperties.TemplateProperties.Name, sourceFileExtension);
            var copyFileRequest = new CopyFileRequest
            {
                TargetMachineName = request.TargetBinder.MachineName,
                LocalMachineName = request.LocalMachineName,
                IsCentral = request.TargetBinder.IsCentral,
                FullSourcePath = templateAddProperties.TemplateProperties.SourceFilePath,
                FullDestinationPath = allBinderDirLocation,
                LocalUseFileCopy = request.UseFileCopyForLocalTransfer
            };


            // Templates for non-central binders skip processing and are copied from their original
            // source path.
            if (request.TargetBinder.IsCentral)
            {
                // The check ignores case, so an extension of "XML" or "Tbf" also skips encryption.
                // A central "docx" template goes through the compressor.
                if (templateAddProperties.SourceFileExtension.ToLower() != "tbf" &&
                    templateAddProperties.SourceFileExtension.ToLower() != "btr" &&
                    templateAddProperties.SourceFileExtension.ToLower() != "xml")
                {
                    try
                    {
                        var compressAndEncryptRequest = new EncryptCompressRequest(templateAddProperties);
                        var fileResult = _encryptedCompressor.BuildFromSourceFile(compressAndEncryptRequest);
                        // The compressor's result is applied to the request before its Succeeded
                        // flag is checked, and a failed result returns at once without changing
                        // either path.
                        copyFileRequest.Apply(fileResult);
                        if (!fileResult.Succeeded)
                            return copyFileRequest;

                        copyFileRequest.FullSourcePath = fileResult.FilePath;

                        // If the produced file's name differs from the template's, the copy lands
                        // in the same target folder under the produced name.
                        var fileName = _path.FileName(fileResult.FilePath);
                        var dir = _path.GetDir(copyFileRequest.FullDestinationPath);
                        copyFileRequest.FullDestinationPath = _path.Combine(dir, fileName);
                        copyFileRequest.ActionResult.SetSuccess();
                    }
                    catch (Exception ex)
                    {
                        // The exception is stored in the request rather than rethrown, so callers
                        // must inspect ActionResult to learn of the failure.
                        copyFileRequest.ActionResult.Fail(ex);
                        return copyFileRequest;
                    }
                }
            }
            // This runs on every path that reaches it; a request whose encryption threw has
            // already returned above with its failure kept.
            copyFileRequest.ActionResult.SetSuccess();
            return copyFileRequest;
        }
    }
}
