/*
 * Builds the copy request for a template file from the add-templates request and its add
 * properties.
 */
using Galdalin.Engagement.BL.Socket.FileAccess;

namespace Galdalin.Engagement.BL.Features.Binder.Template
{
    public interface ICopyOverWriteFileRequestBuilder
    {
        CopyFileRequest BuildCopyTemplateFileRequest(AddTemplatesToBinderRequest request, TemplateAddProperties templateAddProperties);
    }
}
