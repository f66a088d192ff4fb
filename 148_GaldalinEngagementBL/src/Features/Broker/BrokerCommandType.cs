/*
 * Six command codes, one for each IBroker operation, numbered 0 through 5.
 */
namespace Galdalin.Engagement.BL.Features.Broker
{
    public enum BrokerCommandType
    {
        IsTokenValid = 0,
        GrantToken = 1,
        GrantTokenFromToken = 2,
        GrantTokenFromRemoteBroker = 3,
        RevokeToken = 4,
        RefreshToken = 5
    }
}
