/*
 * Transfers templates into a binder and returns a list of file transfer results.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.Binder.Template
{
    public interface ITemplateTransfer
    {
        List<FileTransferResult> Do(AddTemplatesToBinderRequest request);
    }
}
