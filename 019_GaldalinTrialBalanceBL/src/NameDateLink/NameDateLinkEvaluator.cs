using System;
using System.Linq;
using Strings = Microsoft.VisualBasic.Strings;

using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.NameDateLink
{
	/// <summary>
    /// Evaluates a Name/Date link.
    /// </summary>
    public static class NameDateLinkEvaluator
    {
        #region Delegate declarations
        /// <summary>
        /// Date lookups take a period argument, and info lookups do not. TInfoIndex is the enum
        /// that a field name is parsed into.
        /// </summary>
        public delegate TReturn DelegateGetDateValue<in TInfoIndex, out TReturn>
            (BinderGuid binderGuid, TInfoIndex infoIndex, int period);
        public delegate string DelegateGetInfoValue<in TInfoIndex>
            (BinderGuid binderGuid, TInfoIndex infoIndex);
        #endregion
        #region Field for Error Message
        /// <summary>
        /// Return this value to the caller
        /// whenever we can't interpret a string passed to us.
        /// </summary>
        public const string InvalidLink = " <Invalid Link>";
        #endregion
        #region Special helper method
        
        /// <summary>
        /// Finds a "logical index" for a field.
        /// </summary>
        /// <typeparam name="TInfoIndex">
        /// Index of which type?
        /// </typeparam>
        /// <param name="fieldName">
        /// A literal name of a field found in one of:
        /// <see cref="BinderInfoIndex"/>,
        /// <see cref="ClientInfoIndex"/>, or 
        /// <see cref="FirmInfoIndex"/>.
        /// <br/>
        /// For example, "ADJBALRANGE."
        /// </param>
        /// <returns>
        /// The "logical index" of the requested field.
        /// </returns>
        /// <remarks>
        /// We will throw an exception instead of returning 0
        /// if the field cannot be found.
        /// </remarks>
        /// <exception cref="ArgumentException">
        /// If <paramref name="fieldName"/> is <c>null</c> or empty.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// If <paramref name="fieldName"/> does not describe a known field.
        /// </exception>
        private static TInfoIndex GetInfoIndex<TInfoIndex>(string fieldName)
        where TInfoIndex : struct, IConvertible
        {
            TInfoIndex returnVal;
            try
            {
                TInfoIndex tempIndex;
                // The parse ignores case and also accepts numeric strings, so "3" parses even when
                // no member has that value. An unknown name throws instead of returning a default
                // index.
                if (false == Enum.TryParse(fieldName, true, out tempIndex))
                {
                    throw new ArgumentException(fieldName, nameof(fieldName));
                }
                // else...
                returnVal = tempIndex;
                return returnVal;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// The application stores the associate binder guid in the name of each name/date link.
        /// </summary>
        /// <param name="delegateGetInfoValue">
        /// The method to invoke to finish the Get. As usual:
        /// <br/>
        /// <c>AutoAppProxy.BinderInfoIndex</c> fetches a value the primary binder by convention.
        /// </param>
        /// <param name="binderGuid">
        /// Identifies the binder from which to retrieve a value.
        /// </param>
        /// <param name="fieldName">
        /// Which field to retrieve from this binder. The caller constructs this parameter by taking the name
        /// of any BinderInfoIndex value and prefixing it with <c>BINDER</c>. This is an implementation
        /// detail of the app. There are similar conventions for ClientInfoIndex and FirmInfoIndex.
        /// </param>
        /// <returns>
        /// Requested value. For example:
        /// <br/>
        /// <c>BinderGuid.ToString()</c> => "{001219D1-C90B-41CB-A9E2-666A3E724EBC}"
        /// <br/>
        /// <c>DelegateGetInfoValue</c> => <see cref="AutoAppProxy.BinderInfoIndex"/>
        /// <br/>
        /// <c>fieldName</c> => "BINDERFINALIZEDT"
        /// <br/>
        /// Result => "2021-01-20 00:00:00.0000000"
        /// </returns>
        private static string GetInfoValueAsString<TInfoIndex>
            (
                DelegateGetInfoValue<TInfoIndex> delegateGetInfoValue, 
                BinderGuid binderGuid,
                string fieldName
            )
            where TInfoIndex : struct, IConvertible
        {
            string returnVal;
            try
            {
                // NOTE! We expect to throw an exception if we were
                // unable to retrieve an ITEM from the database.
                returnVal = delegateGetInfoValue
                (
                    binderGuid, 
                    GetInfoIndex<TInfoIndex>(fieldName)
                );  
                return returnVal;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private static string GetBinderInfo(BinderGuid binderGuid, Infrastructure.Enums.BinderInfoIndex binderInfoIndex)
        {
            string returnVal;
            try
            {
                // Each lookup opens its own context and disposes it. A missing binder gives an
                // empty string rather than an exception.
                using(var ctx = Context.Instance)
                {
                    IBinderEntity binderEntity = ctx.GetBinder(binderGuid);
                    returnVal = binderEntity != null ? binderEntity.GetInfo(binderInfoIndex) : string.Empty;
                    return returnVal;
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// The application stores the associate binder guid in the name of each name/date link.
        /// </summary>
        /// <param name="delegateGetDateValue">
        /// The method to invoke to finish the Get. 
        /// E.g., <see cref="NameDateLinkEvaluator.GetBinderDateAsString"/>.
        /// </param>
        /// <param name="binderGuid">
        /// Identifies the binder from which to retrieve a value.
        /// </param>
        /// <param name="fieldName">
        /// Which field to retrieve from this binder.
        /// </param>
        /// <param name="period">
        /// An integer that (as discussed elsewhere) ranges from 0 to 4:
        /// <see cref="NameDateLink.Period"/> and <see cref="PeriodType"/> discuss this setting in more detail.
        /// </param>
        /// <returns>
        /// The requested date value is passed as a string as a concession to easier callers.
        /// </returns>
        private static TReturn GetDateValue<TInfoIndex, TReturn>
            (
                DelegateGetDateValue<TInfoIndex, TReturn> delegateGetDateValue, 
                BinderGuid binderGuid,
                string fieldName, int period
            )
            where TInfoIndex : struct, IConvertible
        {
            TReturn returnVal;
            try
            {
                // NOTE! We expect to throw an exception if we were
                // unable to retrieve an ITEM from the database.
                returnVal = delegateGetDateValue
                (
                    binderGuid,
                    GetInfoIndex<TInfoIndex>(fieldName),
                    period
                );
                return returnVal;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private static string GetWorkpaperValue(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, string fieldName)
        {
            string returnVal;
            try
            {
                NameDateLinkField.Workpaper workpaperField;
                // An unrecognised field name, or a workpaper field that has no case below, falls
                // through to an empty string.
                if(Enum.TryParse(fieldName, true, out workpaperField))
                {
                    using(var ctx = Context.Instance)
                    {
                        IBinderEntity binder = ctx.GetBinder(binderGuid);
                        // A missing binder or workpaper gives an empty string, not an exception.
                        IWorkpaperEntity workpaper = binder?.GetWorkpaper(workpaperGuid);
                        switch (workpaperField)
                        {
                            case NameDateLinkField.Workpaper.WPName:
                                returnVal = workpaper != null ? workpaper.Name : string.Empty;
                                return returnVal;
                            case NameDateLinkField.Workpaper.WPINDEX:
                                returnVal = workpaper != null ? workpaper.Index : string.Empty;
                                return returnVal;
                        }
                    }
                }
                returnVal = string.Empty;
                return returnVal;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        
        /// <summary>
        /// Gets date or name information about the current binder.
        /// </summary>
        /// <param name="binderGuid">
        /// Identifies the binder from which to retrieve a value.
        /// </param>
        /// <param name="fieldName">
        /// One of the literal fields PERIODSEQUENCE, PERIODSQ, CY, or PYY.
        /// </param>
        /// <param name="period">
        /// Relative to 0, "which year" to use when computing the information?
        /// <br/>
        /// Used only by the field PYY.
        /// </param>
        /// <returns>
        /// The requested value, or an empty string if the field is not recognized.
        /// </returns>
        private static string GetSpecialValue(BinderGuid binderGuid, string fieldName, int period)
        {
            string returnVal;
            try
            {
                // The context and the binder are loaded even for CY and PYY, which do their own
                // lookups through the date accessors.
                using (var ctx = Context.Instance)
                {
                    IBinderEntity binder = ctx.GetBinder(binderGuid);
                    returnVal = string.Empty;
                    NameDateLinkField.Special specialField;
                    // An unknown special field name leaves returnVal empty rather than throwing.
                    // This differs from the info lookups, which throw.
                    if (Enum.TryParse(fieldName, true, out specialField))
                    {
                        switch (specialField)
                        {
                            case NameDateLinkField.Special.PERIODSEQUENCE:
                            case NameDateLinkField.Special.PERIODSQ:
                                returnVal = binder != null ? binder.PeriodSequenceTypeName : string.Empty;
                                break;
                            case NameDateLinkField.Special.CY:
                                returnVal = GetCurrentYear(binderGuid);
                                break;
                            case NameDateLinkField.Special.PYY:
                                returnVal = GetPriorYear(binderGuid, period);
                                break;
                        }
                    }
                    return returnVal;
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        #endregion

        #region Name/Date Helper functions

        #region Name/Date Link Evaluation        
        
        /// <summary>
        /// Gets a Name/Date Link value from the binder without performing any formatting. 
        /// Allows Name/Date Links value to be used in calculations.
        /// <br/>
        /// Only used within the app to return name/date link values in raw format.
        /// 
        /// </summary>
        public static string GetValueAsString(
            BinderGuid binderGuid, 
            WorkpaperGuid workpaperGuid, 
            INameDateLinkDefinition link)
        {
            string returnVal;
            try
            {
                // "Undefined" is returned when the link is null or its field type has no case
                // below. GetValueAsObject uses InvalidLink in the same situation.
                returnVal = "Undefined";
                // The inner finally traces the field type and the value on both success and
                // failure. The outer catch traces the exception once more and rethrows.
                try
                {
                    if (link != null)
                    {
                        // What is this link's field type?
                        switch (link.FieldType)
                        {
                            case NameDateLinkFieldType.BinderInfo:
                                returnVal = GetInfoValueAsString<Infrastructure.Enums.BinderInfoIndex>
                                (
                                    GetBinderInfo,
                                    binderGuid,
                                    link.FieldName
                                );
                                break;
                            case NameDateLinkFieldType.ClientInfo:
                                returnVal = GetInfoValueAsString<Infrastructure.Enums.ClientInfoIndex>
                                (
                                    AutoAppProxy.GetClientInfo,
                                    binderGuid,
                                    link.FieldName
                                );
                                break;
                            case NameDateLinkFieldType.FirmInfo:
                                returnVal = GetInfoValueAsString<Infrastructure.Enums.FirmInfoIndex>
                                (
                                    AutoAppProxy.GetFirmInfo,
                                    binderGuid,
                                    link.FieldName
                                );
                                break;
                            case NameDateLinkFieldType.Workpaper:
                                returnVal = GetWorkpaperValue(binderGuid, workpaperGuid, link.FieldName);
                                break;
                            case NameDateLinkFieldType.Special:
                                returnVal = GetSpecialValue
                                (
                                    binderGuid, 
                                    link.FieldName, 
                                    link.Period
                                );
                                break;
                            case NameDateLinkFieldType.BinderDate:
                                returnVal = GetDateValue<NameDateLinkField.BinderDate, string>
                                (
                                    GetBinderDateAsString,
                                    binderGuid, 
                                    link.FieldName,
                                    -1
                                );
                                break;
                            case NameDateLinkFieldType.BinderDatePrior:
                                returnVal = GetDateValue<NameDateLinkField.BinderDatePrior, string>
                                (
                                    GetBinderDatePriorAsString,
                                    binderGuid, 
                                    link.FieldName, 
                                    link.Period
                                );
                                break;
                            default:
                                break;
                        }
                    }
                }
                finally
                {
                    if (link != null)
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteFunctionCall(link.FieldType.ToString(), returnVal);
                    }
                }
                return returnVal; // The fetched result
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets a Name/Date Link value from the binder without performing any formatting but
        /// converts the value to a data type that is appropriate for resolving in Excel. 
        /// Allows Name/Date Links to be used in calculations.
        /// </summary>
        /// <param name="binderGuid">
        /// The binder associated with this Name-Date Link.
        /// </param>
        /// <param name="workpaperGuid">
        /// The workpaper associated with this Name-Date Link.
        /// </param>
        /// <param name="link">
        /// The link to resolve into a value.
        /// </param>
        /// <returns>
        /// The resolved value, or <see cref="InvalidLink"/> if the link cannot be resolved.
        /// </returns>
        /// <remarks>
        /// This function is user-visible. 
        /// <br/>
        /// All binder dates are currently handled as datetime and converted to double (days) for display in Excel 
        /// </remarks>
        public static  object GetValueAsObject(
            BinderGuid binderGuid,
            WorkpaperGuid workpaperGuid,
            INameDateLinkDefinition link)
        {
            object returnVal;
            try
            {
                // Date cases return a boxed DateTime, while all other cases return a string. A
                // missing date comes back as DateTime.FromOADate(0), not as InvalidLink.
                returnVal = InvalidLink;
                try
                {
                    if (link != null)
                    {
                        // What is this link's field type?
                        switch (link.FieldType)
                        {
                            case NameDateLinkFieldType.BinderInfo:
                                returnVal = GetInfoValueAsString<Infrastructure.Enums.BinderInfoIndex>
                                (
                                    GetBinderInfo,
                                    binderGuid,
                                    link.FieldName
                                );
                                break;
                            case NameDateLinkFieldType.ClientInfo:
                                returnVal = GetInfoValueAsString<Infrastructure.Enums.ClientInfoIndex>
                                (
                                    AutoAppProxy.GetClientInfo,
                                    binderGuid,
                                    link.FieldName
                                );
                                break;
                            case NameDateLinkFieldType.FirmInfo:
                                returnVal = GetInfoValueAsString<Infrastructure.Enums.FirmInfoIndex>
                                (
                                    AutoAppProxy.GetFirmInfo,
                                    binderGuid,
                                    link.FieldName
                                );
                                break;
                            case NameDateLinkFieldType.Workpaper:
                                returnVal = GetWorkpaperValue(binderGuid, workpaperGuid, link.FieldName);
                                break;
                            case NameDateLinkFieldType.Special:
                                returnVal = GetSpecialValue
                                (
                                    binderGuid,
                                    link.FieldName,
                                    link.Period
                                );
                                break;
                            case NameDateLinkFieldType.BinderDate:
                                returnVal = GetDateValue<NameDateLinkField.BinderDate, DateTime>
                                (
                                    GetBinderDateAsDateTime,
                                    binderGuid,
                                    link.FieldName,
                                    link.Period
                                );
                                break;
                            case NameDateLinkFieldType.BinderDatePrior:
                                // This is the BinderDatePrior overload of GetBinderDateAsDateTime,
                                // so overload resolution on the enum type selects the prior-period
                                // logic.
                                returnVal = GetDateValue<NameDateLinkField.BinderDatePrior, DateTime>
                                (
                                    GetBinderDateAsDateTime,
                                    binderGuid,
                                    link.FieldName,
                                    link.Period
                                );
                                break;
                            default:
                                break;
                        }
                    }
                }
                finally
                {
                    if (link != null)
                    {
                        // returnVal is never null here, because it starts as InvalidLink and every
                        // branch assigns the result of a call that returns a value.
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteFunctionCall(link.FieldType.ToString(), returnVal.ToString());
                    }
                }
                return returnVal; // The fetched result
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        
        #endregion
        #region Binder Date Accessor methods

        /// <summary>
        /// <inheritdoc cref="NameDateLinkEvaluator.GetBinderDateAsDateTime"/>
        /// </summary>
        /// <returns>
        /// <inheritdoc cref="NameDateLinkEvaluator.GetBinderDateAsDateTime"/>
        /// This function uses <see cref="NameDateLinkFormatter.FormatDateResult(DateTime)"/> for formatting.
        /// </returns>
        private static string GetBinderDateAsString
            (
                BinderGuid binderGuid,
                NameDateLinkField.BinderDate binderDate, int ignorePeriod
            )
        {
            string returnVal;
            try
            {
                // FromOADate(0) is the "no date" sentinel, 30 December 1899. The date is fetched a
                // second time for formatting, so the lookup runs twice.
                if (GetBinderDateAsDateTime(binderGuid, binderDate, ignorePeriod) == DateTime.FromOADate(0))
                {
                    returnVal = string.Empty;
                    return returnVal;
                }
                //else...
                returnVal = NameDateLinkFormatter.FormatDateResult
                (
                    GetBinderDateAsDateTime(binderGuid, binderDate, ignorePeriod)
                );
                return returnVal;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Get a Name/Date Link value, expressed as datetime, from the binder.
        /// </summary>
        /// <param name="binderGuid">
        /// The GUID of this binder.
        /// </param>
        /// <param name="binderDate">
        /// The value of this enum determines which of the binder's date fields
        /// we will return.
        /// <br/>
        /// <br/> 
        /// <c>BINDERFINALIZEDT</c> - <c>ENGFINALIZEDT</c><br/>
        /// <c>BinderDelivDT</c> - <c>ENGEXPECTEDRELEASEDT</c><br/>
        /// <c>BinderReportReleaseDate</c> - <c>ENGLADATEOFRPT</c><br/>
        /// <c>BinderDateOfReport</c> - <c>MANDATEOFREPORT</c><br/>
        /// </param>
        /// <param name="ignorePeriod">
        /// Not used.
        /// </param>
        /// <returns>
        /// A <see cref="DateTime"/>. If the database does not contain a valid date value,
        /// this function returns <c>DateTime.FromOADate(0)</c>, the OLE Automation epoch
        /// that stands for a NULL date.
        /// <br/>
        /// <see cref="NameDateLinkEvaluator.DelegateGetDateValue"/>.
        /// </returns>
        private static DateTime GetBinderDateAsDateTime
            (
                BinderGuid binderGuid, 
                NameDateLinkField.BinderDate binderDate, int ignorePeriod
            )
        {
            DateTime returnVal;
            try
            {
                try
                {
                    using(var ctx = Context.Instance)
                    {
                        IBinderEntity binder = ctx.GetBinder(binderGuid);
                        // A missing binder returns the sentinel instead of throwing, so date links
                        // on an unknown binder show as blank.
                        if(binder == null)
                        {
                            returnVal = DateTime.FromOADate(0);
                            return returnVal;
                        }
                        // else...
                        DateTime? date = null;

                        switch (binderDate)
                        {
                            case NameDateLinkField.BinderDate.CPBDATE:
                                date = binder.CpbDate;
                                break;
                            case NameDateLinkField.BinderDate.CPEDATE:
                                date = binder.CpeDate;
                                break;
                            case NameDateLinkField.BinderDate.CYBDATE:
                                // CYBDATE comes from the proxy as a string, not from the entity.
                                // If it does not parse, the exception is traced and swallowed by
                                // the inner catch, and the sentinel is returned.
                                date = Convert.ToDateTime(AutoAppProxy.CYBDATE(binderGuid));
                                break;
                            case NameDateLinkField.BinderDate.CYEDATE:
                                date = binder.CyeDate;
                                break;
                            case NameDateLinkField.BinderDate.BINDERFINALIZEDT:
                                date = binder.FinalizedDate;
                                break;
                            case NameDateLinkField.BinderDate.BinderDelivDT:
                                date = binder.BinderDeliveryDate;
                                break;
                            case NameDateLinkField.BinderDate.BinderReportReleaseDate:
                                date = binder.ReportReleaseDate;
                                break;
                            case NameDateLinkField.BinderDate.BinderDateOfReport:
                                date = binder.DateOfReport;
                                break;
                            default:
                                break;
                        }
                        // A null date, or an enum value with no case, maps to the sentinel.
                        returnVal = date.HasValue ? date.Value : DateTime.FromOADate(0);
                        return returnVal;
                    }
                }
                catch (Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                }
                // else...
                returnVal = DateTime.FromOADate(0);
                return returnVal;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        #endregion
        #region Binder Date Prior accessor methods

        /// <summary>
        /// <inheritdoc cref="NameDateLinkEvaluator.GetBinderDateAsDateTime"/>
        /// </summary>
        /// <returns>
        /// <inheritdoc cref="NameDateLinkEvaluator.GetBinderDateAsDateTime"/>
        /// This function uses <see cref="NameDateLinkFormatter.FormatDateResult(DateTime)"/> for formatting.
        /// </returns>
        private static string GetBinderDatePriorAsString(BinderGuid binderGuid, NameDateLinkField.BinderDatePrior binderDatePrior, int period)
        {
            string returnVal;
            try
            {
                // As in GetBinderDateAsString, a missing prior date (the 1899 epoch sentinel)
                // gives an empty string.
                var priorDate = GetBinderDateAsDateTime(binderGuid, binderDatePrior, period);
                if (priorDate == DateTime.FromOADate(0))
                {
                    returnVal = string.Empty;
                    return returnVal;
                }
                returnVal = NameDateLinkFormatter.FormatDateResult
                (
                    priorDate
                );
                return returnVal;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// <inheritdoc cref="NameDateLinkEvaluator.GetBinderDateAsDateTime"/>
        /// </summary>
        /// <returns>
        /// <inheritdoc cref="NameDateLinkEvaluator.GetBinderDateAsDateTime"/>
        /// </returns>
        /// <param name="binderDatePrior">
        /// The value of this enum determines which of the binder's date fields
        /// we will return.
        /// <br/>
        /// <br/> 
        /// <c>PPBDATE</c> - <c>AutoAppproxy.PPBDATE</c><br/>
        /// <c>PPEDATE</c> - <c>AutoAppproxy.PPEDATE</c><br/>
        /// <c>PYBDATE</c> - <c>AutoAppproxy.PYBDATE</c><br/>
        /// <c>PYEDATE</c> - <c>AutoAppproxy.PYEDATE</c><br/>
        /// </param>
        private static DateTime GetBinderDateAsDateTime
            (
                BinderGuid binderGuid,
                NameDateLinkField.BinderDatePrior binderDatePrior,
                int period
            )
        {
            DateTime returnVal;
            try
            {
                returnVal = DateTime.FromOADate(0);

                try
                {
                    using(var ctx = Context.Instance)
                    {
                        IBinderEntity binder = ctx.GetBinder(binderGuid);

                        // An enum value with no case leaves strDate empty. Convert.ToDateTime then
                        // throws, and the inner catch turns that into the sentinel.
                        var strDate = string.Empty;
                        switch (binderDatePrior)
                        {
                            case NameDateLinkField.BinderDatePrior.PPBDATE:
                                strDate = AutoAppProxy.PPBDATE(binderGuid, period);
                                break;
                            case NameDateLinkField.BinderDatePrior.PPEDATE:
                                strDate = AutoAppProxy.PPEDATE(binderGuid, period);
                                break;
                            case NameDateLinkField.BinderDatePrior.PYBDATE:
                                strDate = AutoAppProxy.PYBDATE(binderGuid, period,
                                        binder != null ? binder.PeriodSequenceType : default);
                                break;
                            case NameDateLinkField.BinderDatePrior.PYEDATE:
                                strDate = AutoAppProxy.PYEDATE(binderGuid, period);
                                break;
                            default:
                                break;
                        }
                        // The proxy string is parsed with the current culture. Any parse failure,
                        // a null, or a lookup failure ends up as FromOADate(0) through the catch
                        // below.
                        returnVal = Convert.ToDateTime(strDate);
                        return returnVal;
                    }
                }
                catch (Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                }
                // else
                returnVal = DateTime.FromOADate(0);
                return returnVal;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        #endregion
        #region User-visible NameDateLink special field methods

        /// <summary>
        /// Return the year of the prior engagement, relative to nPeriod.
        /// <br/>
        /// Called by other functions in the program.
        /// </summary>
        /// <param name="binderGuid">
        /// This binder.
        /// </param>
        /// <param name="nPeriod">
        /// Which prior period to use.
        /// </param>
        /// <returns>
        /// The year of the prior year end date, e.g. "2019".
        /// </returns>
        /// <seealso cref="NameDateLinkEvaluator.GetBinderDateAsDateTime"/>
        public static string GetPriorYear(BinderGuid binderGuid, int nPeriod)
        {
            string returnVal;
            try
            {
                // A missing prior date gives the sentinel, so the result is "1899" rather than
                // empty.
                var priorYearEndDate = GetBinderDateAsDateTime(binderGuid, NameDateLinkField.BinderDatePrior.PYEDATE, nPeriod);
                var priorYearEndDateYearPart = priorYearEndDate.Year;
                returnVal = priorYearEndDateYearPart.ToString();
                return returnVal;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        
        /// <summary>
        /// Return the year of the current engagement.
        /// <br/>
        /// Called by other functions in the program.
        /// </summary>
        /// <param name="binderGuid">
        /// This engagment's binder.
        /// </param>
        /// <returns>
        /// The year of the current year end date, e.g. "2020".
        /// </returns>
        /// <seealso cref="NameDateLinkEvaluator.GetBinderDateAsDateTime"/>
        public static string GetCurrentYear(BinderGuid binderGuid)
        {
            string returnVal;
            try
            {
                // The period is ignored for current-year dates. A missing date again yields
                // "1899".
                var currentYearEndDate = GetBinderDateAsDateTime(binderGuid, NameDateLinkField.BinderDate.CYEDATE, 0);
                var currentYearEndDateYearPart = currentYearEndDate.Year;
                returnVal = currentYearEndDateYearPart.ToString();
                return returnVal;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        
        // Called by NameDateLinkFormatter.FormatAndDate
        public static string GetOtherAndValue(BinderGuid binderGuid, ref string sFunc, string sFuncNo)
        {
            string returnVal;
            try
            {
                string sRet = string.Empty;
                // The period number is taken from the suffix of sFuncNo. The "PYEDATE(1)" form is
                // parsed here, and the default is 1.
                int periodNumber = ParsePeriodNumber(sFunc, sFuncNo);
                switch (sFunc)
                {
                    // Current and prior beginning-of-year names both resolve to the prior year
                    // begin date, PYBDATE, as the rewritten sFunc says.
                    case "CYBDATE":
                    case "PYBDATE":
                        // sFunc is passed by ref, so the caller sees the normalised prior-period
                        // name with its number, e.g. "PYEDATE(2)".
                        sFunc = $"PYBDATE({periodNumber})";
                        sRet = GetBinderDateAsDateTime(binderGuid, NameDateLinkField.BinderDatePrior.PYBDATE, periodNumber).ToString();
                        break;
                    case "CYEDATE":
                    case "PYEDATE":
                        sFunc = $"PYEDATE({periodNumber})";
                        sRet = AutoAppProxy.PYEDATE(binderGuid, periodNumber);
                        break;
                    case "CPBDATE":
                    case "PPBDATE":
                        sFunc = $"PPBDATE({periodNumber})";
                        sRet = AutoAppProxy.PPBDATE(binderGuid, periodNumber);
                        break;
                    case "CPEDATE":
                    case "PPEDATE":
                        sFunc = $"PPEDATE({periodNumber})";
                        sRet = AutoAppProxy.PPEDATE(binderGuid, periodNumber);
                        break;
                    default:
                        break;
                }
                DateTime result;
                // A date that parses is reduced to its four-digit year. Any other text, including
                // an empty result for an unknown function name, is returned unchanged.
                returnVal = DateTime.TryParse(sRet, out result) ? result.ToString("yyyy") : sRet;
                return returnVal;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Helper function called by NameDateLinkEval.GetOtherAndValue.
        /// </summary>
        /// <param name="sFunc">
        /// The function name without its period number.
        /// </param>
        /// <param name="sFuncNo">
        /// The function name followed by its period number in parentheses, e.g. "PYEDATE(1)".
        /// </param>
        /// <returns>
        /// The period number to use, or 1 by default.
        /// </returns>
        private static int ParsePeriodNumber(string sFunc, string sFuncNo)
        {
            int returnVal;
            try
            {
                int periodNumber = 1;
                // This keeps the text after the first "(". For "PYEDATE(1)" the text is "1)". If
                // there is no "(", IndexOf returns -1 and the whole string is kept.
                var periodText = Strings.Right(sFuncNo, sFuncNo.Length - (sFuncNo.IndexOf('(')+1)).Trim();
                // This drops the final character, expected to be ")". For "PYEDATE(1)" the result
                // is "1". An empty text makes Left throw on the negative length.
                periodText = Strings.Left(periodText, periodText.Length - 1);
                // Only these four names shift the period by one, so "PYEDATE(1)" gives 2. Every
                // other name keeps the default of 1, whatever suffix it has.
                if (sFunc == "PPBDATE" || sFunc == "PYBDATE" || sFunc == "PYEDATE" || sFunc == "PPEDATE")
                {
                    periodNumber = Galdalin.CommonLibrary.GaldalinConvert.ToInt32(periodText) + 1;
                }
                returnVal = periodNumber;
                return returnVal;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        #endregion
        #endregion
    }
}
