/*
 * Exposes workbook queries, such as periods, client name, emails and address fields, to callers
 * such as Excel VBA. Each public method takes a workbook's full name and forwards it to the
 * matching static method on NameDateQueryExcel_NOT_YET_REFACTORED, inside a lambda handed to
 * ApplicationEntryPoint.Invoke<string>. PERIODSQ and PJNAME first wrap the name in a command
 * context built by CreateCommandContext with CommandId.ListPeriods; every other method passes the
 * raw name. The methods keep no shared state here and need no call order, so each call stands
 * alone.
 */
using System.Windows.Forms;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Commands;
using Galdalin.TrialBalance.Commands.Office;
using Galdalin.TrialBalance.Commands.Office.WM;

namespace Galdalin.TrialBalance.Facade
{
        public partial class ExcelVbaFacade
        {
            #region NameDateQueryExcel
            
            // QUERIES

            public string PERIODSQ(string workbookFullName)
            {
                // The query runs only inside the lambda, so Invoke controls when and how it
                // executes. string.Empty is passed as Invoke's second argument here and in every
                // string-returning member of this file.
                return ApplicationEntryPoint.Invoke<string>(() =>
                    NameDateQueryExcel_NOT_YET_REFACTORED.PERIODSQ(CreateCommandContext(CommandId.ListPeriods, workbookFullName)), string.Empty);
            }


            // BUILD QUERIES

            public object CLIENTNAME(string workbookFullName)
            {
                // This and the next five members return object, though Invoke is typed to string,
                // so callers receive the string result through an object-typed signature. Unlike
                // the string-returning members, they pass no second argument to Invoke.
                return ApplicationEntryPoint.Invoke<string>(() =>
                    NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTNAME(workbookFullName));
            }

            public object CLIENTNAME2(string workbookFullName)
            {
                return ApplicationEntryPoint.Invoke<string>(() =>
                     NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTNAME2(workbookFullName));                
            }

            public object PRIMARYEMAIL(string workbookFullName)
            {
                return ApplicationEntryPoint.Invoke<string>(() =>
                     NameDateQueryExcel_NOT_YET_REFACTORED.PRIMARYEMAIL(
                     workbookFullName));
            }

            public object SECONDARYEMAIL(string workbookFullName)
            {
                return ApplicationEntryPoint.Invoke<string>(() =>
                      NameDateQueryExcel_NOT_YET_REFACTORED.SECONDARYEMAIL(workbookFullName));
            }

            public object WPNAME(string workbookFullName)
            {
                return ApplicationEntryPoint.Invoke<string>(() =>
                    NameDateQueryExcel_NOT_YET_REFACTORED.WPNAME(workbookFullName));
            }

            public object WPIndex(string workbookFullName)
            {
                // Like its object-returning neighbours, this hands the raw workbook name straight
                // through and passes Invoke no second argument.
                return ApplicationEntryPoint.Invoke<string>(() =>
                   NameDateQueryExcel_NOT_YET_REFACTORED.WPIndex(workbookFullName));
            }

			public string PJNAME(string workbookFullName)
            {
                // Builds its context with CommandId.ListPeriods, the same id PERIODSQ uses, so for
                // a given workbook both queries receive a context created from identical inputs.
                return ApplicationEntryPoint.Invoke<string>(() =>
                    NameDateQueryExcel_NOT_YET_REFACTORED.PJNAME(CreateCommandContext(CommandId.ListPeriods, workbookFullName)), string.Empty);
            }

            public string CLIENTADDRESS1(string workbookFullName)
            {
                // From here to CLIENTTYPE, every member returns string, passes the raw workbook
                // name without building a context, and gives Invoke string.Empty as its second
                // argument. Changing one of them changes what callers see for that field only.
                return ApplicationEntryPoint.Invoke<string>(() =>
                    NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTADDRESS1(workbookFullName), string.Empty);                
            }

            public string CLIENTADDRESS2(string workbookFullName)
            {
                return ApplicationEntryPoint.Invoke<string>(() =>
                    NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTADDRESS2(workbookFullName), string.Empty);                
            }

            public string CLIENTCITY(string workbookFullName)
            {
                return ApplicationEntryPoint.Invoke<string>(() =>
                    NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTCITY(workbookFullName), string.Empty);                
            }

            public string CLIENTSTATE(string workbookFullName)
            {
                return ApplicationEntryPoint.Invoke<string>(() =>
                    NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTSTATE(workbookFullName), string.Empty);                
            }

            public string CLIENTZIP(string workbookFullName)
            {
                return ApplicationEntryPoint.Invoke<string>(() =>
                    NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTZIP(workbookFullName), string.Empty);                
            }

            public string CLIENTCOUNTRY(string workbookFullName)
            {
                return ApplicationEntryPoint.Invoke<string>(() =>
                    NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTCOUNTRY(workbookFullName), string.Empty);                
            }

            public string CLIENTPHONE(string workbookFullName)
            {
                return ApplicationEntryPoint.Invoke<string>(() =>
                    NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTPHONE(workbookFullName), string.Empty);                
            }

            public string CLIENTFAX(string workbookFullName)
            {
                return ApplicationEntryPoint.Invoke<string>(() =>
                    NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTFAX(workbookFullName), string.Empty);                
            }

            public string CLIENTID(string workbookFullName)
            {
                return ApplicationEntryPoint.Invoke<string>(() =>
                    NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTID(workbookFullName), string.Empty);                
            }

            public string CLIENTURL(string workbookFullName)
            {
                return ApplicationEntryPoint.Invoke<string>(() =>
                    NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTURL(workbookFullName), string.Empty);                
            }

            /// <summary>
            /// Last of the address and identity queries. A new field would follow this same shape:
            /// a static method on NameDateQueryExcel_NOT_YET_REFACTORED taking the workbook name,
            /// and a wrapper here that routes it through
            /// ApplicationEntryPoint.Invoke&lt;string&gt;.
            /// </summary>
            public string CLIENTTYPE(string workbookFullName)
            {
                return ApplicationEntryPoint.Invoke<string>(() =>
                    NameDateQueryExcel_NOT_YET_REFACTORED.CLIENTTYPE(workbookFullName), string.Empty);                
            }


            #endregion
        }
        }
