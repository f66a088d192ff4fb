/*
 * A database settings command that runs on the server through Execute.
 */
namespace Galdalin.Engagement.BL.Features.DatabaseSettings.Commands
{
    public interface ISocketServerDatabaseSettingsCommand
    {
        void Execute();
    }
}
