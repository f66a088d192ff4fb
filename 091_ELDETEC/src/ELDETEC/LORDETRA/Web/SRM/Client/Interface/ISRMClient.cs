/*
 * Declares a client that connects using suite, product, tax-year, version, account and client-type
 * details, loads release-validity data and answers status lookups by unit code. Callers register a
 * WriteToLogDelegate through LogHandler and can set the base URL, retry count and a 24-hour check
 * flag. Separate setters take the 10-day parameters either as XML strings or as SRMClient nested
 * objects.
 */
using System;
using ELDETEC.LORDETRA.Web.API.Business.Collections;
using ELDETEC.LORDETRA.Web.API.Business.Collections.SRM;
using ELDETEC.LORDETRA.Web.API.Business.SRM;

namespace ELDETEC.LORDETRA.Web.SRM.Client.Interface
{
    /// <summary>
    /// Log callback signature: caller name, message text, and a flag that marks the entry as
    /// critical.
    /// </summary>
    public delegate void WriteToLogDelegate(string strCaller, string strMsg, bool bCritical);

    public interface ISRMClient
    {
        ELDETEC.LORDETRA.Web.API.Business.Collections.SRM.ReleasesValidityEntityCollection ReleaseCollection { get; }

        ELDETEC.LORDETRA.Web.API.Business.Collections.SRM.ClientConfigResponseEntity clientConfigResponseEntity { get; }
        /// <summary>
        /// This overload carries every context value as an argument, plus the batch and internal
        /// flags; a parameterless Connect is also declared.
        /// </summary>
        bool Connect(String strSuite,
                     String strProduct,
                     String taxyear,
                     String taxsystem,
                     String calcVersion,
                     String installversion,
                     String accountnumber,
                     String strReturnGUID,
                     String firmName,
                     String strClientTypeID,
                     bool bIsBatch,
                     bool bIsInternal);

        bool LoadData();
        
        ELDETEC.LORDETRA.Web.API.Business.SRM.ReleaseValidityEntity GetStatusByUnit(String Unitcode);

        void LogHandler(WriteToLogDelegate writeToLogDelegate);

        void SetnativeClient();

        ELDETEC.LORDETRA.Web.API.Business.SRM.ReleaseValidityEntity GetReleaseEntityByUnit(String Unitcode);

        ELDETEC.LORDETRA.Web.API.Business.Collections.SRM.ReleasesValidityEntityCollection ReleasesCollection { get; }
        string strSRMBaseURL { get; set; }
        string strSRMResponseData { get; }
        int GetSRMStatusCodeByUnit(String strUnitCode);

        /// <summary>
        /// Unlike the per-unit getters, this takes the whole context, including a base URL, as
        /// arguments and returns the version as a string.
        /// </summary>
        string GetSRMAvailableReleaseVer(string strSuite,
                                        string strProduct,
                                        string taxyear,
                                        string strAcctNum,
                                        string strInstalledVersion,
                                        string strBaseURL,
                                        string strClientTypeID);
        void ResetReleaseEntityCollection();

        bool IsReleaseCollectionDataAvailable();

        void Init10DayLOIXMLParams( string strXMLParams );

        void SetOther10DayXMLParams( String strOtherXMLParams );

        bool Connect();

        /// <summary>
        /// The object-based setters return an int, while the XML-string setters return nothing.
        /// </summary>
        int SetOther10DayOBJParams(ELDETEC.LORDETRA.Web.SRM.Client.Impl.SRMClient.OtherParams objOthers);

        int Init10DayLOIOBJParams( ELDETEC.LORDETRA.Web.SRM.Client.Impl.SRMClient.Initial10DayParams initial10DayParams );


        string GetTokenValueFromSSP( ELDETEC.LORDETRA.Web.SRM.Client.Impl.SRMClient.RunTimeConfigurationRequestFromSSP request );

        void SetNumberOfRetries( int nRetries );

        void SetBaseURL( String strBaseURL );

        void Set24HoursCheck(bool bCheck24Hrs);

        void ClearReleasesCollectionObj();

    }
}
