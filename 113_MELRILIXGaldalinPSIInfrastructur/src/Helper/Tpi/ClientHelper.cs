/*
 * Translates client type names between the TypeCodeOfClient and ClientType enumerations, in either
 * direction, by comparing strings with their member names. Four pairs share a name, while
 * Fiduciary_Estate, Exempt_Organization and Single_Member_LLC map to EstateTrust, ExemptOrg and
 * SingleMemberLLC. The two methods cover the same seven pairs, so converting a matched value there
 * and back returns the original.
 */
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Helper.Tpi
{
    public class ClientHelper
    {
        public static string ConvertCDSCodeToSDKType(string clientTypeCode)
        {
            // Starting from the input means any unmatched code, including null, comes back
            // unchanged; for example "Trust" returns "Trust".
            string clientType = clientTypeCode;

            // The comparison is ordinal and case-sensitive, so "corporation" does not match. The
            // tests are separate ifs, but enum member names are distinct, so at most one of them
            // can match.
            if (clientTypeCode == TypeCodeOfClient.Corporation.ToString())
            {
                clientType = ClientType.Corporation.ToString();
            }
            if (clientTypeCode == TypeCodeOfClient.Individual.ToString())
            {
                clientType = ClientType.Individual.ToString();
            }
            // For example, "Fiduciary_Estate" becomes "EstateTrust".
            if (clientTypeCode == TypeCodeOfClient.Fiduciary_Estate.ToString())
            {
                clientType = ClientType.EstateTrust.ToString();
            }
            if (clientTypeCode == TypeCodeOfClient.Exempt_Organization.ToString())
            {
                clientType = ClientType.ExemptOrg.ToString();
            }
            if (clientTypeCode == TypeCodeOfClient.Partnership.ToString())
            {
                clientType = ClientType.Partnership.ToString();
            }
            if (clientTypeCode == TypeCodeOfClient.Single_Member_LLC.ToString())
            {
                clientType = ClientType.SingleMemberLLC.ToString();
            }
            if (clientTypeCode == TypeCodeOfClient.Association.ToString())
            {
                clientType = ClientType.Association.ToString();
            }
            return clientType;
        }

        public static string ConvertFromSDKTypeToCDSCode(string clientType)
        {
            // The same pass-through rule applies here: a ClientType name with no listed pair, or
            // null, is returned as given.
            string clientTypeCode = clientType;
            if (clientType == ClientType.Corporation.ToString())
            {
                clientTypeCode = TypeCodeOfClient.Corporation.ToString();
            }
            if (clientType == ClientType.Individual.ToString())
            {
                clientTypeCode = TypeCodeOfClient.Individual.ToString();
            }
            if (clientType == ClientType.ExemptOrg.ToString())
            {
                clientTypeCode = TypeCodeOfClient.Exempt_Organization.ToString();
            }
            if (clientType == ClientType.Partnership.ToString())
            {
                clientTypeCode = TypeCodeOfClient.Partnership.ToString();
            }
            // For example, "EstateTrust" becomes "Fiduciary_Estate".
            if (clientType == ClientType.EstateTrust.ToString())
            {
                clientTypeCode = TypeCodeOfClient.Fiduciary_Estate.ToString();
            }
            if (clientType == ClientType.SingleMemberLLC.ToString())
            {
                clientTypeCode = TypeCodeOfClient.Single_Member_LLC.ToString();
            }
            if (clientType == ClientType.Association.ToString())            
            {
                clientTypeCode = TypeCodeOfClient.Association.ToString();
            }
            return clientTypeCode;

        }
    }
}
