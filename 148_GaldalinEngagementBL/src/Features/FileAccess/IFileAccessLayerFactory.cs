/*
 * Creates a file access layer for the given computer name.
 */
namespace Galdalin.Engagement.BL.Features.FileAccess
{
    public interface IFileAccessLayerFactory
    {
        IFileAccessLayer CreateFileAccessLayer(string computerName);
    }
}
