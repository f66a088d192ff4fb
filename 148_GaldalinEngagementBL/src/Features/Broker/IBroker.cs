using System;

namespace Galdalin.Engagement.BL.Features.Broker
{
    /// <summary>
    /// Issues and checks tokens; disposable, so release it after use.
    /// </summary>
    public interface IBroker : IDisposable
    {
        /// <summary>
        /// Creates a new token
        /// </summary>
        /// <returns>The new token</returns>
        IToken GrantToken();

        /// <summary>
        /// Creates a new token in remote broker.
        /// </summary>
        /// <param name="token">Original token.</param>
        /// <param name="brokerInfo">Broker that issued this token.</param>
        /// <returns>The new token</returns>
        IToken GrantTokenFromRemoteBroker(IToken token, IBrokerInfo brokerInfo);

        /// <summary>
        /// Creates new token from given token
        /// </summary>
        /// <param name="originalToken">Original token</param>
        /// <returns>The new token</returns>
        IToken GrantTokenFromToken(IToken originalToken);

        /// <summary>
        /// Will refresh the expiration of the token
        /// </summary>
        /// <param name="token">To be refreshed token</param>
        void RefreshToken(IToken token);

        /// <summary>
        /// Will revoke / remove the token immediately.
        /// </summary>
        void RevokeToken(IToken token);

        /// <summary>
        /// Checks if the given guid is a valid token
        /// </summary>
        /// <param name="token">token to check</param>
        /// <returns>Does the broker have this token?</returns>
        bool IsTokenValid(IToken token);
    }
}
