/*
 * Queries two web services over HTTP GET, a release-verification service and a
 * client-configuration service, turns their JSON answers into objects, and maps release statuses
 * to the small integer codes 0, 1 and 2. Connect() builds its request from parameter objects
 * stored earlier by the Init10Day… and SetOther10Day… methods, or filled by its own overload. On a
 * successful answer, LoadData() parses the static last-response string and ConvertUTC2Local()
 * keeps the result as the held release collection, adding local MM/dd/yyyy dates.
 * GetReleaseEntityByUnit and the two GetSRMStatusCode methods then read that held collection.
 * GetTokenValueFromSSP and GetSRMAvailableReleaseVer are separate lookups, each with its own
 * in-memory cache keyed on its last inputs, and all three network methods overwrite the one static
 * response string that GetResponseData returns. Logging goes through WriteLog, which needs a
 * handler from LogHandler or a prior SetnativeClient call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Security.Principal;
using System.Text;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using ELDETEC.LORDETRA.Web.API.Business.Collections.SRM;
using ELDETEC.LORDETRA.Web.API.Business.SRM;
using ELDETEC.LORDETRA.Web.SRM.Client.Interface;

namespace ELDETEC.LORDETRA.Web.SRM.Client.Impl
{
    /// <summary>
    /// Each instance keeps its own caches for Connect, GetTokenValueFromSSP and
    /// GetSRMAvailableReleaseVer. All instances share the static response string, so a call on a
    /// second instance changes what GetResponseData returns on the first.
    /// </summary>
    public class SRMClient : ISRMClient
    {
        /// <summary>
        /// Public and writable from outside. Connect, ConvertUTC2Local, ClearReleasesCollectionObj
        /// and ResetReleaseEntityCollection all replace it, and only a non-null value lets Connect
        /// consider answering from its cache.
        /// </summary>
        public ReleasesValidityEntityCollection _ReleaseEntityCollection;

        #region Private Variables_
        /// <summary>
        /// Read only by WriteLog, and only when no log delegate is set. SetnativeClient turns it
        /// on, and nothing in this class turns it off again.
        /// </summary>
        private bool IsNativeClient;
        /// <summary>
        /// Set by LogHandler. WriteLog calls it whenever the native-client route does not apply, so
        /// LogHandler or SetnativeClient must be called before any method that logs, and that
        /// includes the first lines of every network method.
        /// </summary>
        private WriteToLogDelegate g_write2Log;
        /// <summary>
        /// Written only on Connect()'s fetching path, from the init params.
        /// GetSRMStatusCodeRelVerByUnit uses it to place the dot in the preferred version, so that
        /// method relies on an earlier fetch by Connect.
        /// </summary>
        private string g_strTaxYear = string.Empty;
        /// <summary>
        /// Connect() overwrites this from g_Init10DayParams at the start of every call, before it
        /// reads it.
        /// </summary>
        private bool g_bCheck24Hrs;
        /// <summary>
        /// Static, so it holds the raw body of the last successful GET made by any instance through
        /// any of the three network methods. LoadData parses whatever this field holds at the
        /// moment it is called.
        /// </summary>
        private static string sWebserviceResponse;
        /// <summary>
        /// Set when Connect stores fresh data, on Connect's cache path while the 24-hour check is
        /// off, and by ResetReleaseEntityCollection. Until one of those runs it stays at
        /// DateTime.MinValue, so the elapsed time measured against it is enormous.
        /// </summary>
        private DateTime g_LastDateTimeGotData;
        /// <summary>
        /// Settings read by Connect(). Init10DayLOIXMLParams or Init10DayLOIOBJParams replace the
        /// whole object, and the object passed to the latter is kept by reference, so later changes
        /// the caller makes to it show up in the next Connect.
        /// </summary>
        private Initial10DayParams g_Init10DayParams;
        /// <summary>
        /// Tax system, calc version and installed version for the verify request. These three
        /// values are also the only inputs Connect compares with its cached copies to decide
        /// whether the held collection still applies.
        /// </summary>
        private OtherParams g_OtherParams;
        #endregion

        //------------------------------ For returning web service getToken value -----------
        public string GetTokenValueFromSSP(RunTimeConfigurationRequestFromSSP request)
        {
            // Returns the value of request.Token from the client-configuration service: the item's
            // Value on success, "-1" when the response lacks the token, and "2" for any failure or
            // after all attempts are used. The request object is changed in place (generated
            // GUIDs, a dotless version), so a caller who reuses it keeps the same generated return
            // GUID and can hit the cache on the next call.
            string strEventText = string.Empty;
            string strRequestConfig = string.Empty;
            string strResponseBody = string.Empty;
            string strLogOn = Environment.GetEnvironmentVariable("WKIAMLog");
            WKSRM.Utils.SetOutputPath(Directory.GetCurrentDirectory());
            // string.Compare with ignoreCase true, so "ON" or "On" also switch logging on. A
            // missing variable compares unequal and leaves only the test for a wkiamlog.txt file
            // in the current directory, which is also the output path handed to WKSRM.Utils just
            // above.
            if ((string.Compare(strLogOn, "on", true) == 0) || File.Exists("wkiamlog.txt"))
            {
                WKSRM.Utils.SetLogOn(true);
            }

            // The g_nRetryNumber logged here is the attempt count the loop below will use.
            // Connect() or SetNumberOfRetries may already have changed it from its initial 5.
            strEventText = string.Format("Enter GetTokenValueFromSSP(), parameters passed in are: SuiteName={0}, ApplicationName={1}, TaxInstalledVersion={2}, TaxYear={3}, TaxSystem={4}, TaxReturnGUID={5}, Token={6}, PreparerFirmName={7}, FirmAccountNumber={8}, WebRequestClientTypeID={9}, WebserviceBaseURL={10}, OperationCode={11}, IsBatch={12}, IsInternal={13}, nRetry={14}",
                                        request.SuiteName, request.ApplicationName, request.TaxInstalledVersion, request.TaxYear, request.TaxSystem, request.TaxReturnGUID, request.Token, request.PreparerFirmName, request.FirmAccountNumber, request.WebRequestClientTypeID, request.WebserviceBaseURL, request.OperationCode, request.IsBatch, request.IsInternal, g_nRetryNumber);
            WriteLog("GetTokenValueFromSSP()", strEventText, false);

            // make sure baseurl ends with "api/client-configuration-service/config/"
            string strBaseURL = request.WebserviceBaseURL;
            // A null or empty base falls back to a built-in host. Otherwise the config path is
            // appended with exactly one slash between them, so a base given with or without a
            // trailing slash yields the same prefix.
            if (string.IsNullOrEmpty(strBaseURL))
            {
                strBaseURL = "https://service.example/TAAWS/CCWS/api/client-configuration-service/config/";
            }
            else if (strBaseURL.EndsWith("/"))
            {
                strBaseURL += "api/client-configuration-service/config/";
            }
            else
            {
                strBaseURL += "/api/client-configuration-service/config/";
            }

            // The generated GUID is written back into the request, so both the URL and the cache
            // key use it. If the caller builds a new request object for each call, each call gets
            // a new GUID and therefore always misses the cache.
            if (string.IsNullOrEmpty(request.TaxReturnGUID))
            {
                Guid result = Guid.NewGuid();
                request.TaxReturnGUID = result.ToString();
                strEventText = string.Format("strReturnGUID was empty, assign it with dynamic GUID:{0}", request.TaxReturnGUID);
                WriteLog("GetTokenValueFromSSP()", strEventText, false);
            }

            // The same substitution for an empty account number. The generated value goes only
            // into the URL; the account number is not part of the cache key.
            if (string.IsNullOrEmpty(request.FirmAccountNumber))
            {
                Guid result = Guid.NewGuid();
                request.FirmAccountNumber = result.ToString();
                strEventText = string.Format("accountnumber was empty, assign it with dynamic GUID:{0}", request.FirmAccountNumber);
                WriteLog("GetTokenValueFromSSP()", strEventText, false);
            }

            // Dots are stripped before the URL is built, so "10.6.000" becomes "106000". Contains
            // is called on the value directly, so TaxInstalledVersion must be set before this
            // method runs.
            if (request.TaxInstalledVersion.Contains("."))
            {
                request.TaxInstalledVersion = request.TaxInstalledVersion.Replace(".", "");
                strEventText = string.Format("TaxInstalledVersion contains a dot, remove it to:{0}", request.TaxInstalledVersion);
                WriteLog("GetTokenValueFromSSP()", strEventText, false);
            }
            //--------TD#75354 - Web Services not processed-----
            if (string.Compare(g_strPreviousReturnGUID, request.TaxReturnGUID, true) != 0 || g_strPreviousToken != request.Token || g_strPreviousOpCode != request.OperationCode || (g_strSavedConfigItemValue != "0" && g_strSavedConfigItemValue != "1"))
            {
                // Getting here means at least one of these holds: a different GUID (compared
                // ignoring case), a different token or operation code (compared exactly), or a
                // saved value other than "0" or "1". The saved value starts empty, so the first
                // call always lands here.
                strEventText = string.Format("g_strPreviousReturnGUID={0} is not the same of request.TaxReturnGUID={1}, continue call web service.", g_strPreviousReturnGUID, request.TaxReturnGUID);
                WriteLog("GetTokenValueFromSSP()", strEventText, false);
            }
            else
            {
                strEventText = string.Format("g_strPreviousReturnGUID={0} is the same of request.TaxReturnGUID={1}, return g_strSavedConfigItemValue={2}", g_strPreviousReturnGUID, request.TaxReturnGUID, g_strSavedConfigItemValue);
                WriteLog("GetTokenValueFromSSP()", strEventText, false);
                // Returns without any network call. The static response string and
                // clientConfigResponseEntity keep whatever an earlier call left in them.
                return g_strSavedConfigItemValue;
            }

            // The GUID, token and operation code are recorded before any request is made, so the
            // cache check above depends on g_strSavedConfigItemValue being set on every exit path
            // below. Each path does set it, to "0"/"1", "-1" or "2".
            g_strPreviousReturnGUID = request.TaxReturnGUID;
            g_strPreviousToken = request.Token;
            g_strPreviousOpCode = request.OperationCode;
            // Only an IOException while reading an error body reaches a continue below; every
            // other outcome returns during the first pass. g_nRetryNumber therefore limits how
            // often that one case repeats. If g_nRetryNumber is 0, for example after Connect ran
            // with nNumberOfRetry unset, no request is made and "2" is returned.
            for (int i = 0; i < g_nRetryNumber; i++)
            {
                // Path segments in order: suite, product, tax year, tax system, installed version,
                // account, return GUID and operation code, each after its label. TaxYear is a
                // uint, so it formats as plain digits.
                strRequestConfig = String.Format(strBaseURL + "suite/{0}/product/{1}/taxyear/{2}/taxsystem/{3}/installver/{4}/account/{5}/return/{6}/opcode/{7}",
                                                    request.SuiteName, request.ApplicationName, request.TaxYear, request.TaxSystem, request.TaxInstalledVersion,
                                                    request.FirmAccountNumber, request.TaxReturnGUID,
                                                    request.OperationCode); //GENCOMM or CALC

                strEventText = string.Format("strGetTokenValueFromSSP={0}", strRequestConfig);
                WriteLog("GetTokenValueFromSSP()", strEventText, false);

                try
                {
                    // WebRequest.Create rejects a malformed URL with an exception that is not a
                    // WebException. The last catch turns that into "2" without retrying.
                    HttpWebRequest webRequestConfig = (HttpWebRequest)WebRequest.Create(strRequestConfig);
                    webRequestConfig.ContentType = "application/json";
                    webRequestConfig.Accept = "application/json";

                    webRequestConfig.Headers["X-ELDETEC-LORDETRA-Client-Type-Id"] = request.WebRequestClientTypeID;
                    strEventText = string.Format("Header -- {0} : {1}", "X-ELDETEC-LORDETRA-Client-Type-Id", request.WebRequestClientTypeID);
                    WriteLog("GetTokenValueFromSSP()", strEventText, false);

                    // All three network methods send this same cookie string.
                    webRequestConfig.Headers["Cookie"] = "ARRAffinity=YOUR_ARR_AFFINITY; ARRAffinity=YOUR_ARR_AFFINITY";
                    string strBatch_Internal = string.Empty;
                    // With firm "F", IsBatch false and IsInternal true, the value is "Internal [F]
                    // [] [Internal]". The leading word is "Internal" whatever the flags are.
                    strBatch_Internal = String.Format("{0} [{1}] [{2}] [{3}]", "Internal", request.PreparerFirmName, request.IsBatch ? "Batch" : "", request.IsInternal ? "Internal" : "");
                    webRequestConfig.Headers["X-ELDETEC-LORDETRA-In-House"] = strBatch_Internal;
                    strEventText = string.Format("Header -- {0} : strBatch_Internal={1}", "X-ELDETEC-LORDETRA-In-House", strBatch_Internal);
                    WriteLog("GetTokenValueFromSSP()", strEventText, false);

                    webRequestConfig.Method = "GET";
                    // GetResponse throws a WebException for non-success status codes, and that is
                    // how a server's error body reaches the WebException handler below.
                    using (HttpWebResponse response = (HttpWebResponse)webRequestConfig.GetResponse())
                    {
                        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                        {
                            // Stored in the static field before parsing, so even a body that fails
                            // to parse is what GetResponseData returns afterwards.
                            sWebserviceResponse = reader.ReadToEnd();
                            strEventText = string.Format("sWebserviceResponse={0}", sWebserviceResponse);
                            WriteLog("GetTokenValueFromSSP()", strEventText, false);

                            try
                            {
                                // deserialize the data
                                var deserizedData = new ClientConfigResponseEntity();

                                // The JSON text is turned into UTF-8 bytes because
                                // DataContractJsonSerializer reads from a stream, not from a
                                // string.
                                MemoryStream memstream = new MemoryStream(Encoding.UTF8.GetBytes(sWebserviceResponse));
                                DataContractJsonSerializer serializer = new DataContractJsonSerializer(deserizedData.GetType());

                                deserizedData = serializer.ReadObject(memstream) as ClientConfigResponseEntity;
                                memstream.Close();
                                // Published before the token lookup, so callers can see the whole
                                // configuration even when the token is missing.
                                clientConfigResponseEntity = deserizedData;

                                // A null from GetItem is treated as the token being absent from
                                // the server's item list.
                                ConfigurationItemEntity configItem = deserizedData.GetItem(request.Token);

                                // Request from SSP returned null configItem, we should not return somevalue immediately, instead continue try
                                // configurations, see TFS#62165
                                if (configItem == null)
                                {
                                    strEventText = string.Format("Request GenCommToken = {0} after called ConfigurationItemEntity.GetItem() return null, items removed from server. return {1} back.", request.Token, "-1");
                                    WriteLog("GetTokenValueFromSSP()", strEventText, false);

                                    // "-1" is neither "0" nor "1", so the next call with the same
                                    // inputs asks the server again instead of reusing this answer.
                                    g_strSavedConfigItemValue = "-1";
                                    return g_strSavedConfigItemValue;
                                }

                                // Whatever string the server sent is saved and returned; only "0"
                                // and "1" later qualify for the cache.
                                g_strSavedConfigItemValue = configItem.Value;

                                return configItem.Value; //valid token return 0 or 1
                            }
                            catch (Exception e)
                            {
                                // Any parse or lookup failure returns "2" at once, with no retry,
                                // and the saved "2" forces a new request next time.
                                string strEventText1 = string.Format("GetTokenValueFromSSP() try to serialize data to object failed, Exception error = {0}",
                                            e.Message);
                                WriteLog("GetTokenValueFromSSP", strEventText1, true);

                                g_strSavedConfigItemValue = "2";
                                return g_strSavedConfigItemValue;
                            }
                        }
                    }
                }
                catch (WebException webExcp)
                {
                    string strEventText1 = "";

                    // No response object means no HTTP answer arrived at all, for example a failed
                    // connection or name lookup. That returns "2" without retrying.
                    if (webExcp.Response == null)
                    {
                        strEventText1 = string.Format("GetTokenValueFromSSP() failed, WebException.Message : {0}, please check the internet connection.", webExcp.Message);
                        WriteLog("GetTokenValueFromSSP()", strEventText1, true);

                        g_strSavedConfigItemValue = "2";
                        return g_strSavedConfigItemValue;
                    }

                    // A readable error body ends the method either way. If it parses, the server's
                    // code and message are logged and "2" is returned; if it does not parse, the
                    // generic catch returns "2".
                    try
                    {
                        using (StreamReader reader = new StreamReader(webExcp.Response.GetResponseStream()))
                        {
                            string strResponseText = reader.ReadToEnd();
                            strResponseBody = strResponseText;
                            JavaScriptSerializer parser = new JavaScriptSerializer();
                            // JavaScriptSerializer throws when the body is not valid JSON. That
                            // sends control to the generic catch at the end, not to the
                            // IOException retry path.
                            ErrorContent respContent = parser.Deserialize<ErrorContent>(strResponseText);

                            strEventText1 = string.Format("GetResponse() failed, no_retry, WebException.Message : {0}, respContent.code={1}, respContent.message={2}, strGetTokenValueFromSSP={3}, return 2.",
                                                         webExcp.Message, respContent.code, respContent.message, strRequestConfig);
                            WriteLog("GetTokenValueFromSSP()", strEventText1, true);
                        }

                        g_strSavedConfigItemValue = "2";
                        return g_strSavedConfigItemValue;
                    }
                    catch (IOException ioX)
                    {
                        // if this exception is hit, we want to retry
                        strEventText1 = string.Format("GetResponse() failed, the response cannot be read from streamreader, Exception error = {0}, Web service called {1}.",
                                                 ioX.Message, i + 1);
                        WriteLog("GetTokenValueFromSSP()", strEventText1, true);

                        // Waits 10 ms before the next attempt. After the last attempt the loop
                        // exits to the final "2".
                        System.Threading.Thread.Sleep(10);
                        continue;
                    }
                    catch (Exception errx)
                    {
                        strEventText1 = string.Format("GetResponse() failed, the response is not in <ErrorContent> format, Exception error = {0}, strResponseBody={1}",
                                                        errx.Message, strResponseBody);
                        WriteLog("GetTokenValueFromSSP()", strEventText1, true);

                        g_strSavedConfigItemValue = "2";
                        return g_strSavedConfigItemValue;
                    }
                }
                catch (Exception excp)
                {
                    string strEventText1 = string.Format("GetResponse() failed, Exception error = {0}", excp.Message);
                    WriteLog("GetTokenValueFromSSP()", strEventText1, true);

                    g_strSavedConfigItemValue = "2";
                    return g_strSavedConfigItemValue;
                }
            }

            // Reached only after every attempt ended with an error body that could not be read.
            WriteLog("GetTokenValueFromSSP()", string.Format("GetResponse() after {0} retry, Exit with 2.", g_nRetryNumber), true);

            g_strSavedConfigItemValue = "2";
            return g_strSavedConfigItemValue;
        }

        //-----------------------
        private string g_strPreviousReturnGUID = string.Empty;
        /// <summary>
        /// Together with g_strPreviousReturnGUID and g_strPreviousOpCode this forms
        /// GetTokenValueFromSSP's cache key. The three are set before the request is sent, so a
        /// failed request still records them, and its saved "2" or "-1" keeps the cache from
        /// applying.
        /// </summary>
        private string g_strPreviousToken = string.Empty;
        private string g_strPreviousOpCode = string.Empty;
        /// <summary>
        /// The last answer of GetTokenValueFromSSP. It starts empty, so the first call can never be
        /// served from the cache.
        /// </summary>
        private string g_strSavedConfigItemValue = string.Empty;
        /// <summary>
        /// These three hold the values of the last successful fetch by Connect. Connect compares
        /// them, ignoring case, with the current OtherParams to decide whether the held collection
        /// still applies, and ResetReleaseEntityCollection clears them.
        /// </summary>
        private string g_strTaxSystem = string.Empty;
        private string g_strCalcVersion = string.Empty;
        private string g_strInstalledVersion = string.Empty;
        /// <summary>
        /// An attempt count, not a count of extra retries: 5 means up to 5 requests. Connect
        /// replaces it with nNumberOfRetry, and SetNumberOfRetries with its argument plus one. All
        /// three network methods share it.
        /// </summary>
        private int g_nRetryNumber = 5;  //5 retrys
        private string g_strClientID = string.Empty;
        /// <summary>
        /// Cache for GetSRMAvailableReleaseVer: the installed version last looked up and the string
        /// returned for it. Both start empty, so a first call with an empty installed version
        /// returns an empty string without sending a request.
        /// </summary>
        private string g_strTitlebarInstalledVer = string.Empty;
        private string g_strTitlebar = string.Empty;
        /// <summary>
        /// Public, and also reachable through SetBaseURL, SetSRMBaseURL and strSRMBaseURL. On its
        /// fetching path Connect replaces it with the init-params base plus the verify path, so
        /// after that it holds the full verify prefix rather than the value a caller set.
        /// </summary>
        public string g_strBaseURL = string.Empty;

        // initialize the member variables
        public SRMClient()
        {
            // The client starts in non-native mode, so LogHandler must be called before anything
            // logs unless SetnativeClient is called. Both parameter objects start empty, with
            // nNumberOfRetry 0 and bCheck24Hrs false.
            IsNativeClient = false;
            this.g_strTaxYear = string.Empty;

            this.g_Init10DayParams = new Initial10DayParams();
            this.g_OtherParams = new OtherParams();
        }
        //-----------------------
        public virtual string GetResponseData()
        {
            // Returns the static last body, which may come from another instance or from either of
            // the other two network methods.
            return sWebserviceResponse;
        }

        public virtual void SetSRMBaseURL(string strURL)
        {
            // Connect() does not read this field directly, but Connect(string, …) copies it into
            // the init params as the base.
            g_strBaseURL = strURL;
        }

        public virtual ReleasesValidityEntityCollection ReleaseCollection
        {
            // Null until a fetch or LoadData succeeds, and null again after a clear, a reset or a
            // failed request in Connect.
            get { return this._ReleaseEntityCollection; }
        }

        /// <summary>
        /// The client configuration last read by GetTokenValueFromSSP; null before the first answer.
        /// </summary>
        public ClientConfigResponseEntity clientConfigResponseEntity { get; private set; }

        public virtual ReleaseValidityEntity GetStatusByUnit(string Unitcode)
        {
            // A thin wrapper. It returns null for a missing collection, an empty list, an unknown
            // unit or any error during the lookup.
            return GetReleaseEntityByUnit(Unitcode);
        }

        // connect using already stored and obtained values from Web-Services
        public virtual bool Connect()
        {
            // Returns true when a usable release collection is held afterwards, whether from the
            // cache or from a new fetch. It returns false when the service sends an error, cannot
            // be reached, or every attempt leaves no collection. Parameters come only from
            // g_Init10DayParams and g_OtherParams, so one of the Init10DayLOI… methods must run
            // first.
            string strEventText = string.Empty;
            string strRequestVerify = string.Empty;

            // Both values are reloaded from the init params on every call, replacing anything
            // Set24HoursCheck or SetNumberOfRetries stored. nNumberOfRetry is used as the attempt
            // count without adding one.
            this.g_bCheck24Hrs = this.g_Init10DayParams.bCheck24Hrs;
            this.g_nRetryNumber = this.g_Init10DayParams.nNumberOfRetry;
            string strSuite = this.g_Init10DayParams.strSuite;
            string strProduct = this.g_Init10DayParams.strProduct;
            string strTaxYear = this.g_Init10DayParams.strTaxYear;
            string strTaxSystem = this.g_OtherParams.strSystem;
            string strCalcVersion = this.g_OtherParams.strCalcVersion;
            string strInstalledVersion = this.g_OtherParams.strInstalledVersion;

            string strAcctNumber = g_Init10DayParams.strAcctNumber;
            string strReturnGUID = g_Init10DayParams.strReturnGUID;
            string firmName = this.g_Init10DayParams.strFirmName;
            string strClientTypeID = g_Init10DayParams.strClientTypeID;
            bool bIsBatch = g_Init10DayParams.bIsBatch;
            bool bIsInternal = g_Init10DayParams.bIsInternal;

            // The cache key is only tax system, calc version and installed version. A change of
            // suite, product, year, account, return GUID or firm on its own still returns the held
            // collection.
            if (this._ReleaseEntityCollection != null)
            {
                // Measured from the last fetch, or from the last cache hit made while the 24-hour
                // check was off, because that branch moves the timestamp forward.
                TimeSpan ts = DateTime.Now.Subtract(this.g_LastDateTimeGotData);
                if ((string.Compare(strTaxSystem, this.g_strTaxSystem, true) == 0) &&
                    (string.Compare(strCalcVersion, this.g_strCalcVersion, true) == 0) &&
                    (string.Compare(strInstalledVersion, this.g_strInstalledVersion, true) == 0))
                {
                    if (!g_bCheck24Hrs)
                    {
                        // With the check off, every matching call returns true and restarts the
                        // clock. Turning the check on later therefore measures from the latest
                        // such call, not from the fetch.
                        this.g_LastDateTimeGotData = DateTime.Now; //TD 43257 (HLD SRM API call loop)
                        strEventText = string.Format("Connect(Chech24Hrs--False) -- _ReleaseEntityCollection is not null, taxsystem={0}, g_strTaxSystem={1}, calcVersion={2}, g_strCalcVersion={3}, installversion={4}, g_strInstalledVersion={5}, don't call web service again, return true.",
                                                    strTaxSystem, this.g_strTaxSystem, strCalcVersion, this.g_strCalcVersion, strInstalledVersion, this.g_strInstalledVersion);
                        WriteLog("Connect", strEventText, false);

                        return true;
                    }

                    // For example, 23.9 hours since the timestamp returns the held collection;
                    // 24.0 hours or more falls through to a new request.
                    if (ts.TotalHours < 24)
                    {
                        strEventText = string.Format("Connect() -- _ReleaseEntityCollection is not null, taxsystem={0}, g_strTaxSystem={1}, calcVersion={2}, g_strCalcVersion={3}, installversion={4}, g_strInstalledVersion={5}, timeElapsed={6}, don't call web service again, return true.",
                                                    strTaxSystem, this.g_strTaxSystem, strCalcVersion, this.g_strCalcVersion, strInstalledVersion, this.g_strInstalledVersion, ts.ToString(@"hh\:mm\:ss"));
                        WriteLog("Connect", strEventText, false);

                        return true;
                    }
                }
            }

            // g_strTaxYear is updated only on this fetching path, so a cache hit keeps the year of
            // the earlier fetch.
            this.g_strTaxYear = strTaxYear;
            // The base always comes from the init params. An empty base falls back to a built-in
            // host; otherwise the verify path is appended with exactly one slash between them.
            this.g_strBaseURL = g_Init10DayParams.strBaseURL;

            if (string.IsNullOrEmpty(this.g_strBaseURL))
            {
                g_strBaseURL = "https://service.example/TAAWS/SRMWS/api/release-service/verify/";
            }
            else if (this.g_strBaseURL.EndsWith("/"))
            {
                this.g_strBaseURL += "api/release-service/verify/";
            }
            else
            {
                this.g_strBaseURL += "/api/release-service/verify/";
            }

            // Generated identifiers stay local to this call. A later fetch generates new ones,
            // because they are never written back into the init params.
            if (string.IsNullOrEmpty(strReturnGUID))
            {
                Guid result = Guid.NewGuid();
                strReturnGUID = result.ToString();
                strEventText = string.Format("strReturnGUID was empty, assign it with dynamic GUID:{0}", strReturnGUID);
                WriteLog("Connect", strEventText, false);
            }

            if (string.IsNullOrEmpty(strAcctNumber))
            {
                strAcctNumber = System.Guid.NewGuid().ToString();
                strEventText = string.Format("accountnumber was empty, assign it with dynamic GUID:{0}", strAcctNumber);
                WriteLog("Connect", strEventText, false);
            }

            // Up to g_nRetryNumber attempts; a count of zero skips the loop and returns false.
            for (int i = 0; i < g_nRetryNumber; i++)
            {
                // Segments after the verify path: suite, product, year and system, then account,
                // return GUID, calc version and installed version, each after its label. The
                // versions are sent as stored, so values passed through Connect(string, …) arrive
                // without dots.
                strRequestVerify = String.Format(g_strBaseURL + "{0}/{1}/{2}/{3}/account/{4}/return/{5}/calc/{6}/install/{7}",
                                                  strSuite, strProduct, strTaxYear, strTaxSystem, strAcctNumber, strReturnGUID, strCalcVersion, strInstalledVersion);
                strEventText = string.Format("strRequestVerify={0}", strRequestVerify);
                WriteLog("Connect()", strEventText, false);

                try
                {
                    HttpWebRequest webRequestVerify = (HttpWebRequest)WebRequest.Create(strRequestVerify);
                    webRequestVerify.ContentType = "application/json";
                    webRequestVerify.Accept = "application/json";

                    webRequestVerify.Headers["X-ELDETEC-LORDETRA-Client-Type-Id"] = strClientTypeID;
                    strEventText = string.Format("Header -- {0} : {1}", "X-ELDETEC-LORDETRA-Client-Type-Id", strClientTypeID);
                    WriteLog("Connect()", strEventText, false);

                    webRequestVerify.Headers["Cookie"] = "ARRAffinity=YOUR_ARR_AFFINITY; ARRAffinity=YOUR_ARR_AFFINITY";

                    string strBatch_Internal = string.Empty; //this will build a string equal to: Internal [{firmname}] [Batch] [Internal]
                    strBatch_Internal = String.Format("{0} [{1}] [{2}] [{3}]", "Internal", firmName, bIsBatch ? "Batch" : "", bIsInternal ? "Internal" : "");
                    webRequestVerify.Headers["X-ELDETEC-LORDETRA-In-House"] = strBatch_Internal;
                    strEventText = string.Format("Header -- {0} : strBatch_Internal={1}", "X-ELDETEC-LORDETRA-In-House", strBatch_Internal);
                    WriteLog("Connect()", strEventText, false);

                    webRequestVerify.Method = "GET";

                    using (HttpWebResponse response = (HttpWebResponse)webRequestVerify.GetResponse())
                    {
                        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                        {
                            // Saved to the static field first, because LoadData takes its input
                            // from there and not from a parameter.
                            sWebserviceResponse = reader.ReadToEnd();
                            strEventText = string.Format("sWebserviceResponse={0}", sWebserviceResponse);
                            WriteLog("Connect()", strEventText, false);

                            // LoadData's bool is not checked; success is judged by whether a
                            // non-null collection is held afterwards. If deserialization yields
                            // null, ConvertUTC2Local stores that null before it throws, and
                            // control lands in the retry branch.
                            LoadData();
                            if (this._ReleaseEntityCollection != null)
                            {
                                // The cache key and the clock are updated only here, on success. A
                                // failed fetch leaves the previous key in place, while the
                                // exception handlers below set the collection to null.
                                this.g_strTaxSystem = strTaxSystem;
                                this.g_strCalcVersion = strCalcVersion;
                                this.g_strInstalledVersion = strInstalledVersion;
                                this.g_LastDateTimeGotData = System.DateTime.Now; //TD 43257 (HLD SRM API call loop)
                                return true;
                            }
                            else
                            {
                                strEventText = string.Format("After LoadData(), _ReleaseEntityCollection is null, called web service #{0}.", i + 1);
                                WriteLog("Connect()", strEventText, false);

                                // Pauses 10 ms, then sends another GET to the same URL.
                                System.Threading.Thread.Sleep(10);
                                continue;
                            }
                        }
                    }
                }
                catch (WebException webExcp)
                {
                    // Any web failure drops the held collection, so
                    // IsReleaseCollectionDataAvailable reports false afterwards even if older data
                    // existed.
                    _ReleaseEntityCollection = null;

                    string strEventText2 = "";

                    // No HTTP response at all ends Connect at once with false; only an error body
                    // that cannot be read is retried.
                    if (webExcp.Response == null)
                    {
                        strEventText2 = string.Format("Connect() failed(10061), no_retry. WebException.Message : {0}, please check the internet connection.", webExcp.Message);
                        WriteLog("Connect()", strEventText2, true);
                        return false;
                    }

                    try
                    {
                        // An error body that reads and parses as code and message is logged and
                        // ends the method. A body that is not valid JSON reaches the generic catch
                        // below and also returns false.
                        using (StreamReader reader = new StreamReader(webExcp.Response.GetResponseStream()))
                        {
                            string strResponseText = reader.ReadToEnd();
                            JavaScriptSerializer parser = new JavaScriptSerializer();
                            ErrorContent respContent = parser.Deserialize<ErrorContent>(strResponseText);
                            strEventText2 = string.Format("GetResponse() failed, no_retry. WebException.Message : {0}, respContent.code : {1}, respContent.message : {2}, strRequestVerify : {3}",
                                           webExcp.Message, respContent.code, respContent.message, strRequestVerify);
                            WriteLog("Connect()", strEventText2, true);
                        }
                        return false; //this exception means that there is an error response from Web Service, stop
                    }
                    catch (IOException ioX)
                    {
                        //if this exception is hit, we want to retry
                        strEventText2 = string.Format("GetResponse() failed, the response cannot be read from streamreader, Exception error = {0}. Web service called {1}", ioX.Message, i + 1);
                        WriteLog("Connect()", strEventText2, true);
                        // Unlike the null-collection path above, this retry has no pause.
                        continue;
                    }
                    catch (Exception errx)
                    {
                        strEventText2 = string.Format("GetResponse() failed, no_retry. the response is not in <ErrorContent> format, Exception error = {0}", errx.Message);
                        WriteLog("Connect()", strEventText2, true);
                        return false; //some unkonwn error, stop
                    }
                }
                catch (Exception excp)
                {
                    // Non-web failures, such as a malformed URL rejected by WebRequest.Create,
                    // also drop the collection and stop without retrying.
                    _ReleaseEntityCollection = null;

                    string strEventText2 = string.Format("GetResponse() failed, no_retry. Exception error = {0}", excp.Message);
                    WriteLog("Connect()", strEventText2, true);
                    return false;
                }
            }

            return false; //stop now if retry number reach max allowed
        }

        public virtual void ClearReleasesCollectionObj()
        {
            // Empties the list in place before dropping the reference, so a caller still holding
            // the collection through ReleasesCollection sees an empty ListOfRelease. The cache-key
            // fields and timestamp are left as they were, but the null collection on its own makes
            // the next Connect fetch.
            if (this._ReleaseEntityCollection != null)
            {
                this._ReleaseEntityCollection.ListOfRelease.Clear();
                string strEventText = string.Format("After ClearReleasesCollectionObj(), the _ReleaseEntityCollection.ListOfRelease.Count = {0}", this._ReleaseEntityCollection.ListOfRelease.Count);
                WriteLog("ClearReleasesCollectionObj()", strEventText, true);
            }
            this._ReleaseEntityCollection = null;
            // Forces a full garbage collection on every call, including when there was nothing to
            // clear.
            System.GC.Collect();
        }

        public virtual ReleaseValidityEntity GetReleaseEntityByUnit(string Unitcode)
        {
            // Returns the first entry whose UnitCode equals Unitcode under ordinal, case-sensitive
            // string equality. A null collection, an empty list, no match or an exception each
            // give null, and each of these cases is logged as critical.
            string strEventText = string.Empty;

            if (this._ReleaseEntityCollection == null)
            {
                strEventText = string.Format("GetReleaseEntityByUnit({0}) the list of release entity, _ReleaseEntityCollection is null, return null.", Unitcode);
                WriteLog("GetReleaseEntityByUnit()", strEventText, true);
                return null;
            }

            try
            {
                // A null ListOfRelease throws on Count, and the catch turns that into a null
                // result.
                List<ReleaseValidityEntity> relList = this._ReleaseEntityCollection.ListOfRelease;
                if (relList.Count > 0)
                {
                    ReleaseValidityEntity res = relList.Find(delegate (ReleaseValidityEntity item) { return item.UnitCode == Unitcode; });

                    if (res != null)
                    {
                        strEventText = string.Format("GetReleaseEntityByUnit(), found the unit -- {0}, status -- {1}", Unitcode, res?.Status);
                        WriteLog("GetReleaseEntityByUnit()", strEventText, true);
                        return res;
                    }
                    else
                    {
                        strEventText = string.Format("GetReleaseEntityByUnit(), cannot find the unit -- {0}, return null.", Unitcode);
                        WriteLog("GetReleaseEntityByUnit()", strEventText, true);
                        return null;
                    }
                }
                else
                {
                    strEventText = string.Format("GetReleaseEntityByUnit(), relList count is {0}.", relList.Count);
                    WriteLog("GetReleaseEntityByUnit()", strEventText, true);
                    return null;
                }
            }
            catch (Exception err)
            {
                strEventText = string.Format("GetReleaseEntityByUnit() try to get list of release entity failed, Exception error:{0}.", err.Message);
                WriteLog("GetReleaseEntityByUnit()", strEventText, true);
                return null;
            }
        }

        public virtual ReleaseValidityEntity GetReleaseEntity()
        {
            // Unlike GetReleaseEntityByUnit, this has no null check, so it needs a loaded
            // collection. It returns whatever PreferredRelease the service sent, which may be
            // null.
            return _ReleaseEntityCollection.PreferredRelease;
        }

        public virtual void ConvertUTC2Local(ReleasesValidityEntityCollection Indata)
        {
            // Makes Indata the held collection and fills each local-date field from its UTC string
            // counterpart: on the collection itself, on PreferredRelease and on every list entry.
            // Indata itself becomes the held object, so the new fields are written onto the
            // caller's instance. A null Indata leaves the held collection null and throws.
            string strEventText = string.Empty;

            this._ReleaseEntityCollection = new ReleasesValidityEntityCollection();
            this._ReleaseEntityCollection = Indata;

            strEventText = Indata.ReleaseDate;
            this._ReleaseEntityCollection.ReleaseLocalDate = UTC2Local(strEventText);

            strEventText = Indata.ReleaseExpiryDate;
            this._ReleaseEntityCollection.ReleaseExpiryLocalDate = UTC2Local(strEventText);

            strEventText = Indata.UpgradeToReleaseByDate;
            this._ReleaseEntityCollection.UpgradeToReleaseByLocalDate = UTC2Local(strEventText);

            this._ReleaseEntityCollection.PreferredRelease = Indata.PreferredRelease;
            // PreferredRelease may be absent from the JSON; in that case only the collection-level
            // dates and the list dates are converted.
            if (this._ReleaseEntityCollection.PreferredRelease != null)
            {
                strEventText = Indata.PreferredRelease.SuggestedActionByDate;
                this._ReleaseEntityCollection.PreferredRelease.SuggestedActionByLocalDate = UTC2Local(strEventText);
            }

            // The held list and Indata.ListOfRelease are the same list, so one counter indexes
            // both consistently. Each entry gets four local dates, and each one is empty when its
            // source is empty or cannot be parsed.
            for (int i = 0; i < this._ReleaseEntityCollection.ListOfRelease.Count; i++)
            {
                strEventText = UTC2Local(Indata.ListOfRelease[i].ReleaseDate);
                this._ReleaseEntityCollection.ListOfRelease[i].ReleaseLocalDate = strEventText;

                strEventText = UTC2Local(Indata.ListOfRelease[i].ReleaseExpiryDate);
                this._ReleaseEntityCollection.ListOfRelease[i].ReleaseExpiryLocalDate = strEventText;

                strEventText = UTC2Local(Indata.ListOfRelease[i].SuggestedActionByDate);
                this._ReleaseEntityCollection.ListOfRelease[i].SuggestedActionByLocalDate = strEventText;

                strEventText = UTC2Local(Indata.ListOfRelease[i].UpgradeToReleaseByDate);
                this._ReleaseEntityCollection.ListOfRelease[i].UpgradeToReleaseByLocalDate = strEventText;
            }
        }

        private string UTC2Local(string strInDate)
        {
            // Turns a date-time string into a local calendar date formatted MM/dd/yyyy. Null,
            // empty or unparseable input gives an empty string, and the unparseable case is also
            // logged as critical.
            string strLocalTimeDate = string.Empty;

            if (string.IsNullOrEmpty(strInDate))
            {
                return string.Empty;
            }

            try
            {
                // DateTime.Parse uses the current culture, so the accepted layouts depend on
                // machine settings. A string carrying Z or an offset is already converted to local
                // time by Parse, and ToLocalTime leaves it unchanged; a string without zone
                // information is treated as UTC by ToLocalTime.
                DateTime origTimeDate = DateTime.Parse(strInDate);
                DateTime localTimeDate = origTimeDate.ToLocalTime();
                // Only the date survives. For example, a UTC time just after midnight, seen in a
                // zone behind UTC, becomes the previous day. The slash in the pattern is the
                // culture's date separator, so some cultures print another separator instead.
                strLocalTimeDate = localTimeDate.ToString("MM/dd/yyyy");
                return strLocalTimeDate;
            }
            catch (Exception err)
            {
                string strEventText = string.Format("UTC2Local() DateTime.Parse({0}) failed, Exception error = {1}",
                                     strInDate, err.Message);
                WriteLog("UTC2Local", strEventText, true);
                return string.Empty;
            }
        }

        public virtual bool LoadData()
        {
            // Parses the static response string as a release collection and passes it to
            // ConvertUTC2Local. On any failure it logs and returns false; the held collection then
            // stays as it was, unless ConvertUTC2Local had already replaced it before throwing.
            try
            {
                // deserialize the data
                ReleasesValidityEntityCollection deserizedData = new ReleasesValidityEntityCollection();

                MemoryStream memstream = new MemoryStream(Encoding.UTF8.GetBytes(sWebserviceResponse));
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(deserizedData.GetType());
                deserizedData = serializer.ReadObject(memstream) as ReleasesValidityEntityCollection;
                memstream.Close();

                ConvertUTC2Local(deserizedData);
                return true;
            }
            catch (Exception e)
            {
                string strEventText1 = string.Format("LoadData() try to serialize data to object failed, Exception error = {0}",
                                      e.Message);
                WriteLog("UTC2Local", strEventText1, true);
                return false;
            }
        }

        //-------- Log function
        public void WriteLog(object method, string strLogMsg, bool bCritical)
        {
            // Messages go to WKSRM.Utils.WriteLog only when the native flag is set and no delegate
            // exists. A delegate set by LogHandler takes precedence even in native mode.
            if (g_write2Log == null && IsNativeClient)
            {
                WKSRM.Utils.WriteLog(method, strLogMsg, bCritical);
                return;
            }

            // method is cast to string, so callers must pass a string or null.
            g_write2Log((string)method, strLogMsg, bCritical);
        }

        public void SetnativeClient()
        {
            IsNativeClient = true;

        }

        public void SetBaseURL(string strBaseURL)
        {
            g_strBaseURL = strBaseURL;
        }

        public void LogHandler(WriteToLogDelegate writeToLogDelegate)
        {
            // Replaces any earlier handler. Passing null switches logging back to WKSRM.Utils, but
            // only if SetnativeClient was called.
            g_write2Log = writeToLogDelegate;
        }

        public ReleasesValidityEntityCollection ReleasesCollection
        {
            get
            {
                // Same value as ReleaseCollection. Both status-code methods fall back to it, so it
                // must be loaded whenever one of those fallbacks is taken.
                return _ReleaseEntityCollection;
            }
        }

        // Set/Get an URL that represents the SRM base URL (e.g., https://service.example/TAAWS/SRMWS/)
        public string strSRMBaseURL
        {
            get { return g_strBaseURL; }
            set { g_strBaseURL = value; }
        }

        // get the raw response data from Web service; useful for debugging
        public string strSRMResponseData
        {
            // The same static body that GetResponseData returns.
            get { return sWebserviceResponse; }
        }

        //----------------------- for SPDX -------------------------
        public int GetSRMStatusCodeRelVerByUnit(string strUnitCode, out string strPreferredVersion)
        {
            // Maps a unit's status to 0 for OK, GRACE_PERIOD or SKIPPED, 1 for RECALC and 2 for
            // anything else, comparing case-sensitively. Only code 2 fills strPreferredVersion
            // with a dotted version; the other codes set it to an empty string.
            ReleaseValidityEntity objReleaseValidityEntity = GetReleaseEntityByUnit(strUnitCode);
            string strEventText = string.Empty;
            string strStatus = string.Empty;
            if (objReleaseValidityEntity != null)
                strStatus = objReleaseValidityEntity.Status;
            // An unknown unit, or a unit with an empty status, falls back to the whole
            // collection's status. A missing unit is thus judged by the collection here, unlike in
            // GetSRMStatusCodeByUnit, which treats it as OK.
            if (string.IsNullOrEmpty(strStatus))
            {
                strStatus = ReleasesCollection.Status;
            }

            if ((strStatus == "OK") || (strStatus == "GRACE_PERIOD") || (strStatus == "SKIPPED"))
            {
                strPreferredVersion = "";

                strEventText = string.Format("GetSRMStatusCodeByUnit({0}) return 0. strStatus={1}", strUnitCode, strStatus);
                WriteLog("GetSRMStatusCodeByUnit", strEventText, false);
                return 0; //0 - OK, GRACE, PERIOD, SKIPPED
            }
            else if (strStatus == "RECALC")
            {
                strPreferredVersion = "";

                strEventText = string.Format("GetSRMStatusCodeByUnit({0}) return 1. strStatus={1}", strUnitCode, strStatus);
                WriteLog("GetSRMStatusCodeByUnit", strEventText, false);
                return 1; //1 - SRM_STATUS_RECALC
            }

            // The unit's own preferred release wins; otherwise the collection's preferred release
            // is used.
            if (objReleaseValidityEntity != null && objReleaseValidityEntity.PreferredRelease != null)
                strPreferredVersion = objReleaseValidityEntity.PreferredRelease.Version;
            else
                strPreferredVersion = ReleasesCollection.PreferredRelease.Version;

            // A dot goes right after the first occurrence of the tax year: with g_strTaxYear
            // "1234", the version "1234567" becomes "1234.567".
            strPreferredVersion = strPreferredVersion.Insert(strPreferredVersion.IndexOf(g_strTaxYear) + g_strTaxYear.Length, ".");

            strEventText = string.Format("GetSRMStatusCodeByUnit({0}) return 2. strStatus={1}, return preferred release version={2}", strUnitCode, strStatus, strPreferredVersion);
            WriteLog("GetSRMStatusCodeByUnit", strEventText, false);
            return 2; //2 - UPGRADE or INSTALL
        }

        public int GetSRMStatusCodeByUnit(string strUnitCode)
        {
            // Same 0/1/2 mapping as GetSRMStatusCodeRelVerByUnit, but it produces no preferred
            // version.
            ReleaseValidityEntity objReleaseValidityEntity = GetReleaseEntityByUnit(strUnitCode);
            string strEventText = string.Empty;
            string strStatus = string.Empty;
            if (objReleaseValidityEntity != null)
            {
                strStatus = objReleaseValidityEntity.Status;
            }
            else
            {
                // A unit missing from the collection counts as OK and gives 0, without consulting
                // the collection's status. Only a found unit with an empty status falls back to
                // that status.
                strStatus = "OK";
            }
            if (string.IsNullOrEmpty(strStatus))
            {
                strStatus = ReleasesCollection.Status;
            }

            if ((strStatus == "OK") || (strStatus == "GRACE_PERIOD") || (strStatus == "SKIPPED"))
            {
                strEventText = string.Format("GetSRMStatusCodeByUnit({0}) return 0. strStatus={1}", strUnitCode, strStatus);
                WriteLog("GetSRMStatusCodeByUnit", strEventText, false);
                return 0; //0 - OK, GRACE, PERIOD, SKIPPED
            }
            else if (strStatus == "RECALC")
            {
                strEventText = string.Format("GetSRMStatusCodeByUnit({0}) return 1. strStatus={1}", strUnitCode, strStatus);
                WriteLog("GetSRMStatusCodeByUnit", strEventText, false);
                return 1; //1 - SRM_STATUS_RECALC
            }

            // Any other status gives 2, including null when the collection status is missing too.
            strEventText = string.Format("GetSRMStatusCodeByUnit({0}) return strStatus={1}", strUnitCode, strStatus);
            WriteLog("GetSRMStatusCodeByUnit", strEventText, false);
            return 2; //2 - UPGRADE or INSTALL
        }

        // check if the the default entity collection Object is available or not
        public bool IsReleaseCollectionDataAvailable()
        {
            // A non-null collection is enough; one with an empty list still reports true.
            return _ReleaseEntityCollection != null;
        }

        // clear Release entity collection
        public void ResetReleaseEntityCollection()
        {
            string strEventText = string.Empty;

            // Clears the held collection and Connect's cache key, and sets the clock to now; the
            // null collection makes the next Connect fetch. Unlike ClearReleasesCollectionObj, the
            // list object is left untouched, so callers still holding the collection keep its
            // entries.
            if (_ReleaseEntityCollection != null)
            {
                _ReleaseEntityCollection = null;
                strEventText = string.Format("Reset releaseCollection to empty.");
                WriteLog("ResetReleaseEntityCollection", strEventText, false);
            }

            this.g_strTaxSystem = string.Empty;
            this.g_strCalcVersion = string.Empty;
            this.g_strInstalledVersion = string.Empty;
            this.g_LastDateTimeGotData = System.DateTime.Now;
            this.g_strClientID = string.Empty;

            strEventText = string.Format("Reset other vars to empty and clock to current time.");
            WriteLog("ResetReleaseEntityCollection", strEventText, false);
        }

        // set Web Service request retry number
        public void SetNumberOfRetries(int nRetries)
        {
            string strEventText = string.Empty;
            // The argument counts retries after the first request, so 2 gives 3 attempts and 0
            // gives 1. -1 gives 0, which is raised to 1; int.MaxValue wraps to int.MinValue in the
            // default unchecked context and is also raised to 1. Connect() later replaces this
            // value with nNumberOfRetry.
            g_nRetryNumber = nRetries + 1;
            if (g_nRetryNumber < 1)
            {
                g_nRetryNumber = 1;
                strEventText = string.Format("SetNumberOfRetries({0}), the number is out of the range, g_nRetryNumber is now set to 1.", nRetries);
            }
            else
            {
                strEventText = string.Format("g_nRetryNumber is now set to {0}.", g_nRetryNumber);
            }
            WriteLog("SetNumberOfRetries", strEventText, false);
        }

        // If set to true, the method Connect(), before it connects to Web Service, will first check
        //  the last time the release entity object info was refreshed and return true if last time 
        // was less than 24 hours without making any WS requirest.
        public void Set24HoursCheck(bool bCheck24Hrs)
        {
            this.g_bCheck24Hrs = bCheck24Hrs;
        }

        // Check if there is an available version to upgrade (CheckForUpgradeResponse in SRM 3.5.4.0)
        public string GetSRMAvailableReleaseVer(string strSuite, string strProduct, string taxyear, string strAcctNum, string strInstalledVersion, string strBaseURL, string strClientTypeID)
        {
            // Asks the verify service whether an upgrade exists for the installed version. It
            // returns the available version with a dot after the tax year, an empty string when
            // there is none, or "Error_no_retry" on any failure. Non-error answers are cached per
            // installed version, so repeating a call for the same version sends no request. It
            // leaves the held release collection alone but replaces the static response string.
            string strEventText = string.Empty;
            string strGetAvailableVer = string.Empty;
            string strAvailableRelVer = string.Empty;
            strEventText = string.Format("Begin GetSRMAvailableReleaseVer({0},{1},{2},{3},{4},{5}, {6})", strSuite, strProduct, taxyear, strAcctNum, strInstalledVersion, strBaseURL, strClientTypeID);
            WriteLog("GetSRMAvailableReleaseVer", strEventText, false);

            string strResponseBody = string.Empty;
            // The cache key is only the installed version. Suite, product, year, account, base URL
            // and client type are not compared, so changing only those still returns the saved
            // string.
            if (g_strTitlebarInstalledVer == strInstalledVersion)
            {
                strEventText = string.Format("g_strTitlebarInstalledVer={0}, strInstalledVersion={1}, don't call web service again, return saved g_strTitlebar={2}", g_strTitlebarInstalledVer, strInstalledVersion, g_strTitlebar);
                WriteLog("GetSRMAvailableReleaseVer", strEventText, false);
                return g_strTitlebar;
            }

            // strBaseURL must be non-null; unlike the other two methods, this one has no built-in
            // default host.
            if (strBaseURL.EndsWith("/"))
            {
                strBaseURL += "api/release-service/verify/";
            }
            else
            {
                strBaseURL += "/api/release-service/verify/";
            }

            // This request carries no return GUID; only an empty account gets a generated GUID.
            if (string.IsNullOrEmpty(strAcctNum))
            {
                strAcctNum = System.Guid.NewGuid().ToString();
                strEventText = string.Format("accountnumber was empty, assign it with dynamic GUID:{0}", strAcctNum);
                WriteLog("GetSRMAvailableReleaseVer", strEventText, false);
            }

            // The same retry rule as the other methods: only an error body that cannot be read is
            // repeated, and here without a pause.
            for (int i = 0; i < g_nRetryNumber; i++)
            {
                // Segments: suite, product and tax year, then account and installed version, each
                // after its label.
                strGetAvailableVer = String.Format(strBaseURL + "{0}/{1}/{2}/account/{3}/install/{4}",
                                                 strSuite, strProduct, taxyear, strAcctNum, strInstalledVersion);
                strEventText = string.Format("strGetAvailableVer={0}", strGetAvailableVer);
                WriteLog("GetSRMAvailableReleaseVer()", strEventText, false);

                try
                {
                    HttpWebRequest webRequestVerify = (HttpWebRequest)WebRequest.Create(strGetAvailableVer);
                    webRequestVerify.ContentType = "application/json";
                    webRequestVerify.Accept = "application/json";

                    webRequestVerify.Headers["X-ELDETEC-LORDETRA-Client-Type-Id"] = strClientTypeID;
                    strEventText = string.Format("Header -- {0} : {1}", "X-ELDETEC-LORDETRA-Client-Type-Id", strClientTypeID);
                    WriteLog("GetSRMAvailableReleaseVer()", strEventText, false);

                    webRequestVerify.Headers["Cookie"] = "ARRAffinity=YOUR_ARR_AFFINITY; ARRAffinity=YOUR_ARR_AFFINITY";

                    webRequestVerify.Method = "GET";
                    using (HttpWebResponse response = (HttpWebResponse)webRequestVerify.GetResponse())
                    {
                        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                        {
                            sWebserviceResponse = reader.ReadToEnd();
                            strEventText = string.Format("sWebserviceResponse={0}", sWebserviceResponse);
                            WriteLog("GetSRMAvailableReleaseVer()", strEventText, false);

                            try
                            {
                                // deserialize the data
                                var deserizedData = new ReleasesValidityEntityCollection();

                                MemoryStream memstream = new MemoryStream(Encoding.UTF8.GetBytes(sWebserviceResponse));
                                DataContractJsonSerializer serializer = new DataContractJsonSerializer(deserizedData.GetType());
                                deserizedData = serializer.ReadObject(memstream) as ReleasesValidityEntityCollection;
                                memstream.Close();

                                // UPGRADE is matched ignoring case. Any other status, including
                                // null, caches and returns an empty string.
                                if (string.Compare(deserizedData.Status, "UPGRADE", true) == 0) //TD#57344
                                {
                                    strAvailableRelVer = deserizedData.Version;

                                    if (string.IsNullOrEmpty(strAvailableRelVer))
                                    {
                                        strEventText = string.Format("deserizedData.Version is empty when deserizedData.Status={0}, return empty string back.", deserizedData.Status);
                                        WriteLog("GetSRMAvailableReleaseVer()", strEventText, true);

                                        // An UPGRADE answer without a version is cached as an
                                        // empty string too, and logged as critical.
                                        g_strTitlebar = strAvailableRelVer;
                                        g_strTitlebarInstalledVer = strInstalledVersion;
                                        return strAvailableRelVer;
                                    }

                                    // A dot is inserted after the year prefix, so taxyear "1234"
                                    // and version "1234567" give "1234.567". A version that does
                                    // not start with the year is returned and cached unchanged.
                                    if (strAvailableRelVer.StartsWith(taxyear))
                                    {
                                        strAvailableRelVer = (strAvailableRelVer.Insert(taxyear.Length, "."));
                                        strEventText = string.Format("Return strAvailableRelVer={0} in the proper format by insert a dot.", strAvailableRelVer);
                                    }
                                    else
                                    {
                                        strEventText = string.Format("Cannot find strAvailableRelVer start with {0}, return {1}", taxyear, strAvailableRelVer);
                                    }
                                    WriteLog("GetSRMAvailableReleaseVer()", strEventText, false);

                                    g_strTitlebar = strAvailableRelVer;
                                    g_strTitlebarInstalledVer = strInstalledVersion;
                                    return strAvailableRelVer;
                                }
                                else
                                {
                                    strEventText = string.Format("The returned status = {0}, is not Upgrade, return empty back.", deserizedData.Status);
                                    WriteLog("GetSRMAvailableReleaseVer()", strEventText, false);
                                    // strAvailableRelVer is still empty at this point, so an empty
                                    // string is what gets cached.
                                    g_strTitlebar = strAvailableRelVer;
                                    g_strTitlebarInstalledVer = strInstalledVersion;
                                    return string.Empty;
                                }
                            }
                            catch (Exception e)
                            {
                                // Parse failures return the error marker without caching it, so
                                // the next call for the same version tries again.
                                string strEventText1 = string.Format("GetSRMAvailableReleaseVer() try to serialize data to object failed, Exception error = {0}",
                                            e.Message);
                                WriteLog("GetSRMAvailableReleaseVer", strEventText1, true);
                                return "Error_no_retry";
                            }
                        }
                    }
                }
                catch (WebException webExcp)
                {
                    string strEventText1 = "";

                    if (webExcp.Response == null)
                    {
                        strEventText1 = string.Format("GetSRMAvailableReleaseVer() failed, WebException.Message : {0}, please check the internet connection.", webExcp.Message);
                        WriteLog("GetSRMAvailableReleaseVer()", strEventText1, true);

                        // None of the error returns updates the cache fields, so failures are
                        // always retried on the next call.
                        return "Error_no_retry";
                    }

                    try
                    {
                        using (StreamReader reader = new StreamReader(webExcp.Response.GetResponseStream()))
                        {
                            string strResponseText = reader.ReadToEnd();
                            strResponseBody = strResponseText;
                            JavaScriptSerializer parser = new JavaScriptSerializer();
                            ErrorContent respContent = parser.Deserialize<ErrorContent>(strResponseText);

                            strEventText1 = string.Format("GetResponse() failed, WebException.Message : {0}, respContent.code : {1}, respContent.message : {2}, strRequestVerify : {3}",
                                                         webExcp.Message, respContent.code, respContent.message, strGetAvailableVer);
                            WriteLog("GetSRMAvailableReleaseVer()", strEventText1, true);
                        }

                        return "Error_no_retry";
                    }
                    catch (IOException ioX)
                    {
                        // if this exception is hit, we want to retry
                        strEventText1 = string.Format("GetResponse() failed, the response cannot be read from streamreader, Exception error = {0}. call #{1}.",
                                                 ioX.Message, i + 1);
                        WriteLog("GetSRMAvailableReleaseVer()", strEventText1, true);

                        continue;
                    }
                    catch (Exception errx)
                    {
                        strEventText1 = string.Format("GetResponse() failed, the response is not in <ErrorContent> format, Exception error = {0}, strResponseBody={1}",
                                                        errx.Message, strResponseBody);
                        WriteLog("GetSRMAvailableReleaseVer()", strEventText1, true);

                        return "Error_no_retry";
                    }
                }
                catch (Exception excp)
                {
                    string strEventText1 = string.Format("GetResponse() failed, Exception error = {0}", excp.Message);
                    WriteLog("GetSRMAvailableReleaseVer()", strEventText1, true);

                    return "Error_no_retry";
                }
            }

            return "Error_no_retry";
        }

        public int SetOther10DayParams(string strCalcVersion,
                                       string strInstalledVersion,
                                       string strSystem)
        {
            // Stores the three values as given, without the dot removal that Connect(string, …)
            // applies. It always returns 1.
            g_OtherParams.strSystem = strSystem;
            g_OtherParams.strCalcVersion = strCalcVersion;
            g_OtherParams.strInstalledVersion = strInstalledVersion;
            return 1;
        }

        public void Init10DayLOIXMLParams(string strXMLParams)
        {
            // XmlSerializer maps child elements to the Initial10DayParams properties by name, and
            // elements left out keep their defaults. A missing nNumberOfRetry is 0, so Connect
            // then makes no request and returns false. Malformed XML throws
            // InvalidOperationException out of this method.
            using (TextReader reader = new StringReader(strXMLParams))
            {
                XmlSerializer deserializer = new XmlSerializer(typeof(Initial10DayParams));
                g_Init10DayParams = (Initial10DayParams)deserializer.Deserialize(reader);
            }
        }

        // strOtherXMLParams follows this EBNF: 
        // <OtherParams strSystem="string" strCalcVersion="string" strInstalledVersion="string"/>
        public void SetOther10DayXMLParams(string strOtherXMLParams)
        {
            // Replaces g_OtherParams entirely. A value absent from the XML becomes null and is
            // formatted as an empty segment in the verify URL.
            using (TextReader reader = new StringReader(strOtherXMLParams))
            {
                XmlSerializer deserializer = new XmlSerializer(typeof(OtherParams));
                g_OtherParams = (OtherParams)deserializer.Deserialize(reader);
            }
        }

        // Initialize the required parameters before Connect to WS to GetVS
        public int Init10DayLOIOBJParams(SRMClient.Initial10DayParams initial10DayParams)
        {
            // Keeps the caller's object by reference; its nNumberOfRetry and bCheck24Hrs take
            // effect on the next Connect. It always returns 1.
            g_Init10DayParams = initial10DayParams;
            return 1;
        }

        public int SetOther10DayOBJParams(OtherParams objOthers)
        {
            // Keeps the caller's object by reference, so later changes to it reach the next
            // Connect. It always returns 1.
            g_OtherParams = objOthers;
            return 1;
        }

        // Connect using the passed in variables (as alternative to using Get/Set based key/values given in GetVS(LOI10DayParams, Others10DayParams)
        public virtual bool Connect(string strSuite,
                                    string strProduct,
                                    string taxyear,
                                    string taxsystem,
                                    string calcVersion,
                                    string installversion,
                                    string accountnumber,
                                    string strReturnGUID,
                                    string firmName, //Client firm name
                                    string strClientTypeID,
                                    bool bIsBatch, //(If NOT in batch mode, hard code this value to false)
                                    bool bIsInternal) //(If NOT in batch mode, hard code this value to false)
        {
            // Fills new parameter objects from the arguments and then runs Connect(). It fixes the
            // 24-hour check on and the attempt count at 3, and takes the base from g_strBaseURL,
            // so set the base first through SetBaseURL, SetSRMBaseURL or strSRMBaseURL.
            SRMClient.Initial10DayParams l_Init10DayParams = new SRMClient.Initial10DayParams();
            OtherParams l_OtherParams = new OtherParams();

            // Spaces, backslashes and slashes in the current Windows account name become
            // underscores before the name goes to WKSRM.Utils, so "DOM\first last" becomes
            // "DOM_first_last".
            string logonUserName = WindowsIdentity.GetCurrent().Name;
            if (logonUserName.IndexOf(" ", 0) >= 0)
            {
                logonUserName = logonUserName.Replace(" ", "_");
            }

            if (logonUserName.IndexOf("\\", 0) >= 0)
            {
                logonUserName = logonUserName.Replace("\\", "_");
            }

            if (logonUserName.IndexOf("/", 0) >= 0)
            {
                logonUserName = logonUserName.Replace("/", "_");
            }

            WKSRM.Utils.SetUserName(logonUserName);

            l_Init10DayParams.strSuite = strSuite;
            l_Init10DayParams.strProduct = strProduct;
            l_Init10DayParams.strTaxYear = taxyear;
            l_Init10DayParams.strAcctNumber = accountnumber;
            l_Init10DayParams.strReturnGUID = strReturnGUID;
            l_Init10DayParams.strFirmName = firmName;
            l_Init10DayParams.strClientTypeID = strClientTypeID;
            l_Init10DayParams.bIsBatch = bIsBatch;
            l_Init10DayParams.bIsInternal = bIsInternal;

            // Whatever g_strBaseURL holds at this moment becomes the base that Connect() appends
            // the verify path to.
            l_Init10DayParams.strBaseURL = this.g_strBaseURL;
            l_Init10DayParams.bCheck24Hrs = true;
            l_Init10DayParams.nNumberOfRetry = 3;
            Init10DayLOIOBJParams(l_Init10DayParams);

            l_OtherParams.strSystem = taxsystem;
            l_OtherParams.strCalcVersion = calcVersion;
            l_OtherParams.strInstalledVersion = installversion;
            // Dots are removed from both versions, so "10.6.000" becomes "106000", and both the
            // URL and Connect()'s cache comparison use the dotless forms. A null version throws
            // here.
            if (l_OtherParams.strCalcVersion.IndexOf(".") >= 0)
            {
                l_OtherParams.strCalcVersion = l_OtherParams.strCalcVersion.Replace(".", "");
            }
            if (l_OtherParams.strInstalledVersion.IndexOf(".") >= 0)
            {
                l_OtherParams.strInstalledVersion = l_OtherParams.strInstalledVersion.Replace(".", "");
            }
            SetOther10DayOBJParams(l_OtherParams);

            // connect and get the release entity object
            return Connect();
        }
        #region Protected Objects

        // for returning web service GetToken value
        public class RunTimeConfigurationRequestFromSSP
        {
            public string SuiteName { get; set; }                   //Suite Name, "Tax", not equal to solution or application

            public string ApplicationName { get; set; }             //Application Name, "1040" not euqal to suite 

            public string TaxInstalledVersion { get; set; }         //Application installed version, "106000"

            public string PreparerFirmName { get; set; }            //Preparer firm name

            public string FirmAccountNumber { get; set; }           //Firm account number for logging warning messages

            public string TaxReturnGUID { get; set; }               //Return GUID

            public string WebRequestClientTypeID { get; set; }      //Client type ID header

            public string WebserviceBaseURL { get; set; }           //Web service base URL

            public bool IsBatch { get; set; }                       //If NOT in batch mode, hard code this value to false

            public bool IsInternal { get; set; }                    //If NOT in batch mode, hard code this value to false

            public string Token { get; set; }                       //Token name

            public string OperationCode { get; set; }               //"GENCOMM" or "CALC"

            public uint TaxYear { get; set; }                       //Tax year

            public string TaxSystem { get; set; }                   //Tax system

            /// <summary>
            /// Both constructors start with IsBatch and IsInternal false and OperationCode
            /// "GENCOMM". GetTokenValueFromSSP may overwrite TaxReturnGUID, FirmAccountNumber and
            /// TaxInstalledVersion on the instance it receives.
            /// </summary>
            public RunTimeConfigurationRequestFromSSP(string suiteName, string applicationName, string taxInstalledVersion,
                                                    uint taxYear, string taxSystem, string returnGUID, string preparerFirmName, string accountNumber,
                                                    string token, string clientTypeID, string baseURL)
            {
                SuiteName = suiteName;
                ApplicationName = applicationName;
                TaxInstalledVersion = taxInstalledVersion;
                PreparerFirmName = preparerFirmName;
                FirmAccountNumber = accountNumber;
                TaxReturnGUID = returnGUID;
                WebRequestClientTypeID = clientTypeID;
                WebserviceBaseURL = baseURL;
                TaxYear = taxYear;
                TaxSystem = taxSystem;

                Token = token;
                IsBatch = false;
                IsInternal = false;
                OperationCode = "GENCOMM"; //"GENCOMM" or "CALC"
            }

            /// <summary>
            /// All string properties start null. TaxInstalledVersion must be set before
            /// GetTokenValueFromSSP, which calls Contains on it.
            /// </summary>
            public RunTimeConfigurationRequestFromSSP()
            {
                IsBatch = false;
                IsInternal = false;
                OperationCode = "GENCOMM"; //"GENCOMM" or "CALC"
            }
        }

        /// <summary>
        /// Shape of the service's error body. Only code and message are read, and only for the log
        /// line.
        /// </summary>
        class ErrorContent
        {
            public string code { get; set; }
            public string message { get; set; }
        };

        /// <summary>
        /// strBaseURL is the host part only; Connect() appends the verify path. nNumberOfRetry is
        /// used directly as the attempt count, with no extra attempt added.
        /// </summary>
        public class Initial10DayParams
        {
            //suite, product
            public string strSuite { get; set; }
            public string strProduct { get; set; }
            public string strTaxYear { get; set; }
            public string strAcctNumber { get; set; }
            public string strReturnGUID { get; set; }
            public string strFirmName { get; set; }
            public string strClientTypeID { get; set; }
            public bool bIsBatch { get; set; }
            public bool bIsInternal { get; set; }

            public string strBaseURL { get; set; }
            public int nNumberOfRetry { get; set; }
            public bool bCheck24Hrs { get; set; }
        }

        /// <summary>
        /// These three values are sent in the verify URL and make up the whole of Connect()'s cache
        /// key.
        /// </summary>
        public class OtherParams
        {
            public string strSystem { get; set; }
            public string strCalcVersion { get; set; }
            public string strInstalledVersion { get; set; }
        }
        #endregion
    }
}
