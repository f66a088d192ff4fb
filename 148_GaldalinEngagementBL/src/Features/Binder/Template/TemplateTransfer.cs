/*
 * Copies each template in an add-to-binder request into the file room. It builds one copy request
 * per template and returns one transfer result per template.
 */
namespace Galdalin.Engagement.BL.Features.Binder.Template;

using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;
using Socket.FileAccess;
using FileTransferResult = Galdalin.Engagement.BL.Features.FileTransferResult;

public class TemplateTransfer : ITemplateTransfer
{
    private readonly ICopyOverWriteFileRequestBuilder _copyFileRequestBuilder;
    private readonly IWorkpaperFileSystem _workpaperFileSystem;

    public TemplateTransfer(IWorkpaperFileSystem workpaperFileSystem, ICopyOverWriteFileRequestBuilder copyFileRequestBuilder)
    {
        _copyFileRequestBuilder = copyFileRequestBuilder;
        _workpaperFileSystem = workpaperFileSystem;
    }

    /// <summary>
    /// Results are added in the same order as request.TemplateProperties. A failure on one template
    /// is caught inside TransferFileToFileRoom, so the loop still goes on to the next template.
    /// </summary>
    public List<FileTransferResult> Do(AddTemplatesToBinderRequest request)
    {
        List<FileTransferResult> retVal = new List<FileTransferResult>();
        foreach (var templatePropery in request.TemplateProperties)
        {
            var transferFileToFileRoomResult = TransferFileToFileRoom(request, templatePropery);
            retVal.Add(transferFileToFileRoomResult);
        }
        return retVal;
    }

    private FileTransferResult TransferFileToFileRoom(
        AddTemplatesToBinderRequest addTemplateToBinderRequest,
        TemplateAddProperties templateAddProperties)
    {
        FileTransferResult retVal = new FileTransferResult();
        try
        {
            retVal.SetupFrom(addTemplateToBinderRequest);

            CopyFileRequest copyTemplateFileRequest =
                _copyFileRequestBuilder.BuildCopyTemplateFileRequest(addTemplateToBinderRequest, templateAddProperties);

            // The result takes in the built copy request. If that leaves it in error, the method
            // returns before any copy is attempted.
            retVal.SetupFrom(copyTemplateFileRequest);
            if (retVal.InError)
            {
                return retVal;
            }

            _workpaperFileSystem.Do(copyTemplateFileRequest);

            retVal.ApplyResults(copyTemplateFileRequest);
        }
        catch (Exception e)
        {
            GaldalinTrace.WriteException(e);
            retVal.Apply(e);
        }

        return retVal;
    }
}
