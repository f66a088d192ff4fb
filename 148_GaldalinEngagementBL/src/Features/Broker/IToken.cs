/*
 * Token identity, issuing broker, source token and expiry; XML-serializable, so tokens can be
 * written and read as XML.
 */
using System;
using System.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Broker
{
    /// <summary>
    /// Interface for supported Tokens
    /// </summary>
    public interface IToken : IXmlSerializable
    {
        Guid Id { get; }
        IBrokerInfo Issuer { get; }
        IToken OriginalToken { get; }
        DateTime ExpirationDate { get; }
    }
}
