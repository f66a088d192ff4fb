// IVersionService and IVersionClient: named by VersionService, SocketVersionClient, VersionClientFactory and the
// socket server commands (and by 148), declared nowhere in the tree. Both answer the version questions of IVersion:
// the service where the answers are, the client for a caller on any machine.
namespace Galdalin.Engagement.Services.Version
{
    public interface IVersionService : IVersion
    {
    }

    public interface IVersionClient : IVersion
    {
    }
}
