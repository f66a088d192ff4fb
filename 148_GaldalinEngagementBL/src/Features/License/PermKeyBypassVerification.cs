using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Security.Cryptography;
using Galdalin.CommonLibrary.Xml;
using Galdalin.Engagement.Data.FileModels;
using Galdalin.Engagement.Infrastructure.Logging;
using System;
using System.IO;
using System.Xml.Serialization;
using PostSharp.Patterns.Diagnostics;
using Galdalin.Engagement.BL.Features.License.Configuration;

namespace Galdalin.Engagement.BL.Features.License;

//Implementation of IPermKeyBypassVerification
public class PermKeyBypassVerification
{
    // RsaKeyset for public keys to verify the signature
    internal static readonly RsaKeyset _publicKeySet = new RsaKeyset()
    {
        KeyName = "C34D036D-7C73-42F9-859F-5A592A864B1A",
        PublicXml = "<RSAKeyValue><Modulus>qlE3mbUzjUh9m68ZkEzj3ri0nepvgIQxcl1zih6pTOjPGPYeRUlojpO2JPQ5s73zL/kLjs4umOXaYMTPsWpPku+jQwdTw43uJRoAMdhVN7Y3gkq+TcNjnZD/1pE5Rf2jcpwTkuJKt+ca/nY4XpYn4QU7u5C9lClTSKDuPDROOA7CGeKZZdK9zU3v1HJKNTUpvzDQBTWv31TZTt7HiVAMalBLtgspF8CCUSer02pFthVGTMpjWx1ICBKi2VepWU+/ymD4dF98ZUaAnOCwhiTuZqHm1J0JmpMASVz8QOKQlMqVQgA946htfmjqiUWaqFc9JurfszNBLJwQHrNxD7hdAQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>"
    };

    private readonly IApiKeyGlobalOptionManager _apiKeyGlobalOptionManager;
    private readonly PermKeyManager _permkeyManager;

    /// <summary>
    /// Constructor
    /// </summary>
    public PermKeyBypassVerification()
    {
        _apiKeyGlobalOptionManager = new ApiKeyGlobalOptionManager();
        _permkeyManager = new PermKeyManager();
    }


    /// <summary>
    /// This method checks whether the user should bypass auto license update.
    /// If XML data is not provided, the method returns false.
    /// Otherwise, it verifies the XML data and returns the result of the verification.
    /// The conditions for the verification are as follows:
    /// 1. The Signature must evaluate to true.
    /// 2. The AccountNo must match between the client instance and the «permkey».
    /// 3. The Expiration Date must not be earlier than the current date.
    /// </summary>
    /// <returns>
    /// True if the user should bypass auto license update, false otherwise.
    /// </returns>
    [Log]
    public bool ShouldBypassAutoLicenseUpdate()
    {
        // Case: Current Locale is exempted (Canada or English Australia), so we always bypass auto license update
        if (CurrentLocaleIsExempted())
            return true;

        // Case: XML data is provided
        var xmlData = GetXmlDataFromDatabase();
        // Null, empty or whitespace-only XML means there is no bypass record. It also keeps an
        // empty string away from the serializer, which would throw on it.
        if (string.IsNullOrWhiteSpace(xmlData))
            return false;

        // Malformed XML makes Deserialize throw rather than return false, so that failure reaches
        // the caller as an exception. The signature check below works on the raw string, not on
        // this object.
        var permKeyBypassData = new XmlSerializer(typeof(PermKeyBypassData)).Deserialize(new StringReader(xmlData)) as PermKeyBypassData;
        
        // Condition 1: Signature must evaluate to true.
        if (!VerifySignature(xmlData))
            return false;

        // Condition 2: The AccountNo must match between the client instance and the «permkey».
        if (!VerifyAccountNo(permKeyBypassData))
            return false;

        // Condition 3: The Expiration Date must not be earlier than the current date.
        if (!VerifyExpirationDate(permKeyBypassData))
            return false;

        // Case: XML data is verified and all conditions are met
        return true;
    }


    /// <summary>
    /// Checks if the current locale is exempted.
    /// Localized Canada and English Australia are exempted.
    /// </summary>
    /// <returns>true if the current locale is exempted; otherwise, false.</returns>
    private static bool CurrentLocaleIsExempted()
    {
        // The locale check comes first in ShouldBypassAutoLicenseUpdate, so exempted locales
        // return true without reading the global option or checking any signature.
        return Localization.IsCanada || Localization.IsEnglishAustralia;
    }


    /// <summary>
    /// Gets the XML data from the database.
    /// </summary>
    /// <returns>
    /// The XML data as a string.
    /// </returns>
    public string GetXmlDataFromDatabase()
    {
        // XMLData may be null or blank when no bypass record was stored. The caller treats that as
        // "do not bypass".
        return _apiKeyGlobalOptionManager.GetGlobalOption().XMLData;
    }


    /// <summary>
    /// Verifies the signature of PermKeyBypassData XML.
    /// </summary>
    /// <param name="signedXml">The signed XML content.</param>
    /// <returns>True if the signature is valid, false otherwise.</returns>
    public bool VerifySignature(string signedXml)
    {
        if (string.IsNullOrWhiteSpace(signedXml))
            return false;

        // Only the embedded public key is used. Any change to _publicKeySet makes records signed
        // for the old key fail verification.
        return new XmlRsaSignature(_publicKeySet).Verify(signedXml);
    }


    /// <summary>
    /// Verifies the account number in the PermKeyBypassData.
    /// </summary>
    /// <param name="permKeyBypassData">The PermKeyBypassData to verify.</param>
    /// <returns>True if the account number is verified, false otherwise.</returns>
    public bool VerifyAccountNo(PermKeyBypassData permKeyBypassData)
    {
        // No trimming or normalisation is applied before comparing, so both sides must match
        // exactly.
        return _permkeyManager.AccountNo == permKeyBypassData.AccountNo;
    }


    /// <summary>
    /// Verifies the expiration date of a PermKeyBypassData object.
    /// </summary>
    /// <param name="permKeyBypassData">The PermKeyBypassData object to verify.</param>
    /// <returns>True if the expiration date is on or after the current date; otherwise, false.</returns>
    public bool VerifyExpirationDate(PermKeyBypassData permKeyBypassData)
    {
        // This compares against local midnight today. An ExpirationDate on the current date passes
        // for the whole day, and one dated yesterday fails.
        return permKeyBypassData.ExpirationDate >= DateTime.Today;
    }
}
