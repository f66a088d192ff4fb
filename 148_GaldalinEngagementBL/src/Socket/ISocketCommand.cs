using Galdalin.Engagement.BL.Features.FileAccess;

namespace Galdalin.Engagement.BL.Socket
{
    /// <summary>
    /// This interface must be implemented by all socket commands    
    /// </summary>
    public interface ISocketCommand
    {
        /// <summary>
        /// This method will be called from the service to execute the socket command
        /// </summary>
        /// <param name="fileAccessLayer"></param>
        void Execute(IFileAccessLayer fileAccessLayer);
    }
}
