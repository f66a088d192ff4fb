/*
 * Marker request with no data that triggers the authorization configuration handler.
 */
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.Data.Commands.DatabaseSettings
{
    public class ConfigureAuthorizationRequest
    {
    }
}
