/*
 * One conversion method for each kind of file operation; each takes the caught exception and
 * returns a message string.
 */
using System;

namespace Galdalin.Engagement.BL.Features
{
    /// <summary>
    /// Map file system exceptions to user friendly messages.
    /// </summary>
    public interface IMapExceptionToUserMessage
    {
        /// <summary>
        /// Pick the method that matches the operation that threw, since each one covers a different
        /// operation.
        /// </summary>
        string ConvertCopyException(Exception e);
        string ConvertRenameException(Exception e);
        string ConvertDeleteException(Exception exception);
        string ConvertExistsException(Exception exception);
        string ConvertOpenReadException(Exception exception);
        string ConvertOpenWriteException(Exception exception);
        string ConvertFileInfoException(Exception exception);
    }
}
