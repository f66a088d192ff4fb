/*
 * Runs a caller-supplied command against a named machine's file access layer.
 */
using System;
using Galdalin.Engagement.BL.Features.FileAccess;

namespace Galdalin.Engagement.BL.Socket.FileAccess
{
    public interface IFileAccessClient
    {
        void Do(string machineName, Action<IFileAccessLayer> command);
    }
}
