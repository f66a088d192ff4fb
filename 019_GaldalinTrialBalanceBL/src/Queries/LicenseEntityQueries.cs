/*
 * Answers license questions by asking AutoAppProxy.GetFensaTiaLicense whether a product license
 * GUID is held for a binder. Two static checks pass fixed product GUIDs, while the third validates
 * a protocol GUID and a product code, turns short codes into license GUIDs through a switch, and
 * reports the reason for a false result through a ref MessageId. The instance class exposes only
 * the workpaper check through ILicenseEntityQueries, forwarding to the static method. Exceptions
 * from the proxy reach callers through rethrows.
 */
using System;
using Galdalin.Common.UpgradeHelpers.VB6.My;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;

#pragma warning disable 109


namespace Galdalin.TrialBalance.BL.Queries{
	public  class LicenseEntityQueries : ILicenseEntityQueries
	{

        #region "FensaTia License Methods"
        /// <summary>
        /// Product license GUID handed to the proxy by HasTBLicense.
        /// </summary>
        private const string TBProductLicenseGuid = "{420A9901-7939-11D4-BD34-0050DAB66630}";
        /// <summary>
        /// Product license GUID handed to the proxy by HasWMLicenseAndRightsToInsertWorkpaper, and
        /// so also by the interface method below.
        /// </summary>
        private const string WMProductLicenseGuid = "{DC378E87-5B3A-4e47-8398-AF485D6090F5}";
        

        /// <summary>
        /// Unlike the other checks, this takes no binder and builds its own all-zero BinderGuid by
        /// casting the literal string.
        /// </summary>
        public static bool HasTBLicense()
        {

            try
            {
                //zero guid across all FensaTiaId's
	            return AutoAppProxy.GetFensaTiaLicense((BinderGuid)"{00000000-0000-0000-0000-000000000000}", TBProductLicenseGuid);
            }
            catch (Exception ex)
            {
	            // A bare throw keeps the original stack trace, so the catch block changes nothing
	            // about what the caller sees.
	            throw;
            }
        }


        /// <summary>
        /// Returns whatever the proxy reports for this binder and the fixed product GUID; no check
        /// of FensaTia running is made here, unlike the method below.
        /// </summary>
        public static bool HasWMLicenseAndRightsToInsertWorkpaper(BinderGuid binderGuid)
        {

            try
            {
	            return AutoAppProxy.GetFensaTiaLicense(binderGuid, WMProductLicenseGuid);
            }
            catch (Exception ex)
            {
	            throw;
            }
        }

        /// <summary>
        /// Checks run in order and the first failure returns false with its own messageId: FensaTia
        /// not running, wrong protocol GUID, bad GUID-form product code, then license not found. A
        /// null sMillerGUID fails the String.Compare test and gives ERROR_MILLER_INVALID_PGUID. A
        /// null sPCode throws at its Length check, and the catch below records the message before
        /// rethrowing.
        /// </summary>
        public static bool GetFensaTiaLicenseMillerFootNote(BinderGuid binderGuid, string sMillerGUID, string sPCode, ref MessageId messageId)
        {
            try {

                bool hasFensaTiaLicense = false;
                // Set before any check so an early return already carries it; a true result also
                // returns with messageId still at this value, since no later line resets it on
                // success.
                messageId = MessageId.ERROR_FENSATIA_NOT_RUNNING;
                if (!GlobalFunctions.IsFensatiaRunning()) return false;


                //Milldefined protocol ID
                if (sMillerGUID == String.Empty || String.Compare(sMillerGUID, "{420A9913-7939-11D4-BD34-0050DAB66630}", true)!= 0)
                {
                    messageId = MessageId.ERROR_MILLER_INVALID_PGUID;
                    return false;
                }//else is valid Miller protocol


                // Codes longer than six characters are treated as a full license GUID and sent to
                // the proxy directly. For example, a 38-character braced GUID takes this path,
                // while "510270" (six characters) or "TBD" (three) fall through to the switch.
                if (sPCode.Length > 6)
                {
                    //its a guid
                    if (GlobalFunctions.IsValidGuid(sPCode))
                    {
                        hasFensaTiaLicense = AutoAppProxy.GetFensaTiaLicense(binderGuid, sPCode);
                        if (!hasFensaTiaLicense)
                        {
                            messageId = MessageId.ERROR_MILLER_LICENSE_NOT_FOUND;
                        }
                    }
                    else
                    {
                        messageId = MessageId.ERROR_MILLER_INVALID_PGUID;
                    }//Valid GUID
                    // This branch returns here, so the switch below only ever sees codes of six
                    // characters or fewer.
                    return hasFensaTiaLicense;
                }//Length > 6

                // A code matching no case leaves this as String.Empty, and that empty value is
                // still passed to the proxy below.
                string licenseID = string.Empty;
                // Each case maps one numeric product code to the license GUID sent to the proxy;
                // the existing comments name the product for each code.
                switch (sPCode) {
                    case "510270":
                        //Trial Balance
                        licenseID = "{420A9913-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510271":
                        //Word
                        licenseID = "{420A9931-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510272":
                        //Excel
                        licenseID = "{420A9932-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510273":
                        //Access
                        licenseID = "{420A9941-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510532":
                        //IDEA
                        licenseID = "{420A9959-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510660":
                        //SyvoFen Analyzer
                        licenseID = "{420A995A-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510512":
                        //ACL
                        licenseID = "{420A995B-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510602":
                        //TICA
                        licenseID = "{420A995C-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510293":
                        //ActivityPlanner
                        licenseID = "{420A995D-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "TBD":
                        //APEX
                        licenseID = "{420A995E-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510670":
                        //Journal_Entries_Flex
                        licenseID = "{420A995F-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510641":
                        //Journal_Entries_Flex_Pro
                        licenseID = "{420A9960-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510621":
                        //Balance_Sheet
                        licenseID = "{420A9961-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510503":
                        //IBM_iSeries
                        licenseID = "{420A9962-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510651":
                        //Exhibit_Import_Process_Flex_Pro
                        licenseID = "{420A9963-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510631":
                        //Data_Import_Process_Flex_Pro
                        licenseID = "{420A9964-7939-11D4-BD34-0050DAB66630}";
                        break;
                    // Maps to the same GUID as the "TBD" case above, so both codes query one
                    // license.
                    case "510690":
                        //TLG
                        licenseID = "{420A995E-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510691":
                        //CashFlowStatement
                        licenseID = "{420A9965-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510274":
                        //teamwork
                        licenseID = "{420A994F-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510531":
                        //EZDocuments
                        licenseID = "{420A9954-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510640":
                        //HotLinks_Data_Editor
                        licenseID = "{420A994C-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510511":
                        //Export_to_Excel
                        licenseID = "{420A9953-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510502":
                        //ZIP
                        licenseID = "{420A9952-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510284":
                        //ZIP
                        licenseID = "{420A9950-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510244":
                        //Lead Sheet
                        licenseID = "{420A994D-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510254":
                        //index
                        licenseID = "{420A994E-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510601":
                        //idea
                        licenseID = "{420A9956-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510701":
                        //msaccess
                        licenseID = "{420A9957-7939-11D4-BD34-0050DAB66630}";
                        break;
                    case "510671":
                        //APEX Lite
                        licenseID = "{420A996D-7939-11D4-BD34-0050DAB66630}";
                        break;
                    // An empty product code is given the same GUID as "510270", which also equals
                    // the protocol GUID required earlier.
                    case "":
                        //Trial Balance
                        licenseID = "{420A9913-7939-11D4-BD34-0050DAB66630}";
                        break;
                } //License switch

                // The call is the same proxy method used above, written with its full namespace.
                hasFensaTiaLicense = Galdalin.TrialBalance.Infrastructure.AutoAppProxy.GetFensaTiaLicense(binderGuid, licenseID);
		                if (!hasFensaTiaLicense) {
	                messageId = MessageId.ERROR_MILLER_LICENSE_NOT_FOUND;
	            }                            
                
                return hasFensaTiaLicense;

            }
            catch {
				 {
					// Because messageId is a ref parameter, this assignment reaches the caller's
					// variable even though the exception is rethrown.
					messageId = MessageId.ERROR_MILLER_LICENSE_NOT_FOUND;
	                throw;
	}
            } 
        }//End GetFensaTiaLicenseMillerFootNote

        #endregion

    
		/// <summary>
		/// Explicit interface implementation, so the method is reachable only through an
		/// ILicenseEntityQueries reference and simply forwards to the static method of the same
		/// name.
		/// </summary>
		bool  ILicenseEntityQueries.HasWMLicenseAndRightsToInsertWorkpaper(BinderGuid binderGuid)
		{
			try {
				return HasWMLicenseAndRightsToInsertWorkpaper(binderGuid);
			}
			catch (Exception ex) {
				throw ;
			}
		}
        /// <summary>
        /// Takes no arguments and sets no state; instances exist only to serve the interface, since
        /// every other member is static.
        /// </summary>
        public LicenseEntityQueries()
        {

        }
	} //End Class
} //End Namespace
#pragma warning restore 109
