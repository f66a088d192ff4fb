/*
 * Stores and reads back a fixed set of trial balance import settings as Excel custom document
 * properties, named by the constants in ImportTrialBalance.Keys. SaveImportTrialBalanceInfo checks
 * the model's guids with the injected verifier, writes each setting as text through
 * InteropCDPHelper and saves the workbook. ResetImportTrialBalanceProperties writes every key's
 * reset constant and saves. GetProperties with a Workbook reads the open workbook one key at a
 * time through GetWorkbookCustomDocProperty. GetProperties without one asks Context for the trial
 * balance's file path and reads the file on disk, choosing the Open XML reader or the
 * DsoFileWrapper reader by file type. Both read paths replace the stored destination guids with
 * the caller's values and prefer a Context lookup for the source trial balance guid.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Common;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.TrialBalance.BL.Debugging;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Entities.ProductBridges;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.ImportEngagementTb;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.OfficeUtility.Klocwork;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;
using DocumentProperty = Microsoft.Office.Core.DocumentProperty;
using DocumentProperties = Microsoft.Office.Core.DocumentProperties;

namespace Galdalin.TrialBalance.BL.Office.ImportEngagementTb
{
    /// <summary>
    /// Implements ICustomDocumentProperties. Its only instance state is the guid verifier, so an
    /// instance carries nothing from one call to the next.
    /// </summary>
    public class CustomDocumentProperties : ICustomDocumentProperties
    {
        /// <summary>
        /// Used to write the import date. hh is a 12-hour clock, so tt is needed to tell morning
        /// from afternoon, and seconds are dropped. The separators and designator come from the
        /// current culture, and the readers parse with DateTime.TryParse under the current culture
        /// too, so a round trip depends on the culture staying the same.
        /// </summary>
        public const string DateTimeFormat = "MM/dd/yyyy hh:mm tt";

        /// <summary>
        /// Passed as the type argument to every SetCDPAll call in this class, so every property is
        /// written the same way whatever its content.
        /// </summary>
        private const int PropertyTypeString = 4;

        /// <summary>
        /// Used only by VerifyGuids, which runs before any save.
        /// </summary>
        private readonly IVerifyEntityGuids _guidVerifier;

        public CustomDocumentProperties(IVerifyEntityGuids guidVerifier)
        {
            _guidVerifier = guidVerifier;
        }

        /// <summary>
        /// Writes the reset constant for all fifteen keys, pairing each key with its ResetValues
        /// constant, then saves. Writing every key, rather than only the ones a save touched, keeps
        /// column names and ids from an earlier import from surviving the reset.
        /// </summary>
        public void ResetImportTrialBalanceProperties(Workbook workbook)
        {
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.DestinationBinderGuid, ImportTrialBalance.ResetValues.DestinationBinderGuid, PropertyTypeString);
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.DestinationTbGuid, ImportTrialBalance.ResetValues.Destination, PropertyTypeString);
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.SourceClientGuid, ImportTrialBalance.ResetValues.ClientGuid, PropertyTypeString);
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.SourceBinderGuid, ImportTrialBalance.ResetValues.BinderGuid, PropertyTypeString);
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.SourceTrialBalanceWorkpaperGuid, ImportTrialBalance.ResetValues.Tb, PropertyTypeString);
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.SourceTrialBalanceGuid, ImportTrialBalance.ResetValues.TbGuid, PropertyTypeString);
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.ImportCurrentPeriodColumn, ImportTrialBalance.ResetValues.SelectCpb, PropertyTypeString);
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.SourceCurrentPeriodColumnName, ImportTrialBalance.ResetValues.Cpb, PropertyTypeString);
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.SourceCurrentPeriodColumnId, ImportTrialBalance.ResetValues.CpbUid, PropertyTypeString);
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.ImportPriorPeriodColumn, ImportTrialBalance.ResetValues.SelectPpb, PropertyTypeString);
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.SourcePriorPeriodColumnName, ImportTrialBalance.ResetValues.Ppb, PropertyTypeString);
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.SourcePriorPeriodColumnId, ImportTrialBalance.ResetValues.PpdUid, PropertyTypeString);
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.AppendOverwrite, ImportTrialBalance.ResetValues.AppendOverwrite, PropertyTypeString);
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.ImportDate, ImportTrialBalance.ResetValues.ImportDate, PropertyTypeString);
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.DisplayLog, ImportTrialBalance.ResetValues.DisplayLog, PropertyTypeString);
            // Unlike SaveImportTrialBalanceInfo, this save is not wrapped in the scopes that turn
            // off events and screen updating.
            workbook.Save();
        }

        /// <summary>
        /// Writes the model into the workbook and saves it. The column name and id keys are written
        /// only for columns marked for import. For a column that is not imported, whatever name and
        /// id the workbook already holds stay in place, and the readers treat those leftovers
        /// differently (see GetProperties and OpenXmlGetProperties).
        /// </summary>
        public void SaveImportTrialBalanceInfo(Workbook workbook, ImportEngagementTrialBalanceBalancesDocumentProperties model)
        {
            // Runs before any property is written, so if the verifier throws, the workbook is left
            // unchanged.
            VerifyGuids(model);

            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.DestinationBinderGuid, model.DestinationBinderGuid.ToString(), PropertyTypeString);
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.DestinationTbGuid, model.DestinationTrialBalanceGuid.ToString(), PropertyTypeString);
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.SourceClientGuid, model.SourceClientGuid.ToString(), PropertyTypeString);
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.SourceBinderGuid, model.SourceBinderGuid.ToString(), PropertyTypeString);
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.SourceTrialBalanceWorkpaperGuid, model.SourceWorkpaperGuid.ToString(), PropertyTypeString);
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.SourceTrialBalanceGuid, model.SourceTrialBalanceGuid.ToString(), PropertyTypeString);

            // Current Period Balance Data
            string importCurrentPeriodColumn = model.CurrentPeriodColumn.Import
                ? ImportTrialBalance.Values.ImportCurrentPeriodColumnYes
                : ImportTrialBalance.Values.ImportCurrentPeriodColumnNo;

            // The flag is written whether or not the column is imported, so readers can always
            // tell the two cases apart.
            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.ImportCurrentPeriodColumn, importCurrentPeriodColumn, PropertyTypeString);

            // Only here are name and id written. Skipping them leaves the previous import's values
            // in the workbook.
            if (model.CurrentPeriodColumn.Import)
            {
                // Convert.ToString on a null Id boxes to null and yields an empty string, the same
                // result that the ToString call on the prior column's Id gives for null.
                var importCurrentPeriodColumnId = Convert.ToString(model.CurrentPeriodColumn.Id);

                var importCurrentPeriodColumnName = model.CurrentPeriodColumn.Name;

                InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.SourceCurrentPeriodColumnName, Convert.ToString(importCurrentPeriodColumnName), PropertyTypeString);

                InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.SourceCurrentPeriodColumnId, importCurrentPeriodColumnId, PropertyTypeString);
            }

            // Prior Period Balance Data
            string importPriorPeriodColumn = model.PriorPeriodColumn.Import ?
                ImportTrialBalance.Values.ImportPriorPeriodBalanceYesValue
                : ImportTrialBalance.Values.ImportPriorPeriodBalanceNoValue;

            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.ImportPriorPeriodColumn, importPriorPeriodColumn, PropertyTypeString);

            if (model.PriorPeriodColumn.Import)
            {
                var importPriorPeriodColumnId = model.PriorPeriodColumn.Id.ToString();
                var importPriorPeriodColumnName = model.PriorPeriodColumn.Name;

                InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.SourcePriorPeriodColumnName, importPriorPeriodColumnName, PropertyTypeString);
                InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.SourcePriorPeriodColumnId, importPriorPeriodColumnId, PropertyTypeString);
            }

            // Readers compare against Values.Append only, so anything else stored under this key
            // reads back as overwrite.
            string appendOverwrite = model.Append ? ImportTrialBalance.Values.Append : ImportTrialBalance.Values.Overwrite;

            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.AppendOverwrite, appendOverwrite, PropertyTypeString);

            // A missing date is written as empty text. DateTime.TryParse fails on it, so the
            // workbook reader and the Open XML reader turn it back into null, while
            // BinaryGetProperties yields default(DateTime).
            string importDate = model.ImportDate.HasValue ? model.ImportDate.Value.ToString(DateTimeFormat) : string.Empty;

            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.ImportDate, importDate, PropertyTypeString);

            // Str formats the numeric value of the enum with a leading sign space for non-negative
            // numbers, and Trim removes that space. The readers use Enum.TryParse, which accepts
            // numeric text as well as member names.
            string displayLog = Microsoft.VisualBasic.Conversion.Str(model.DisplayLog).Trim();

            InteropCDPHelper.SetCDPAll(workbook, ImportTrialBalance.Keys.DisplayLog, displayLog, PropertyTypeString);

            // The save is wrapped in scope objects built from the application with false for
            // events and screen updating. Disposing them at the end of the using blocks ends that
            // state.
            using (new ScopeExcelEnableEvents(workbook.Application, false))
            using (new ScopeExcelScreenUpdating(workbook.Application, false))
                {
                    workbook.Save();
                }
        }

        /// <summary>
        /// Reads the settings from an open workbook. Each GetWorkbookCustomDocProperty call scans
        /// the whole property collection, and some keys are read more than once. For the
        /// destination guids, the stored text serves only as a present-or-absent flag, and the
        /// values come from the parameters and from Context. Column names and ids are read even
        /// when the column is not marked for import.
        /// </summary>
        public ImportEngagementTrialBalanceBalancesDocumentProperties
            GetProperties(Workbook workbook, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            ImportEngagementTrialBalanceBalancesDocumentProperties returnValue;

            int importCpbUid;
            // A missing or non-numeric id leaves importCpbUid at 0. The TryParse result is
            // ignored, so 0 cannot be told apart from a stored 0.
            int.TryParse(GetWorkbookCustomDocProperty(workbook, ImportTrialBalance.Keys.SourceCurrentPeriodColumnId),out importCpbUid);

            int importPpbUid;
            int.TryParse(GetWorkbookCustomDocProperty(workbook, ImportTrialBalance.Keys.SourcePriorPeriodColumnId),out importPpbUid);

            DateTime importDate;
            // isDateParsed decides between the parsed value and null further down. An empty or
            // unparsable date becomes null.
            bool isDateParsed = DateTime.TryParse(GetWorkbookCustomDocProperty(workbook, ImportTrialBalance.Keys.ImportDate), out importDate);

            ImportEngagementTbSourceLogDisplayType importEngagementTbSourceLogDisplayType;
            // This overload matches names case-sensitively. On failure the out value is the enum's
            // zero value, which becomes DisplayLog.
            Enum.TryParse(GetWorkbookCustomDocProperty(workbook, ImportTrialBalance.Keys.DisplayLog), out importEngagementTbSourceLogDisplayType);

            // Whatever Context.Instance returns is disposed when this block ends, so both lookups
            // must happen inside it.
            using (var context = Context.Instance)
            {
                // The stored text is converted through the guid types' explicit casts. The same
                // two keys are read and cast again for SourceBinderGuid and SourceWorkpaperGuid in
                // the initializer below.
                var binderGuidProperty = (BinderGuid)GetWorkbookCustomDocProperty(workbook, ImportTrialBalance.Keys.SourceBinderGuid);
                var trialBalanceWorkpaperGuidProperty = (WorkpaperGuid)GetWorkbookCustomDocProperty(workbook, ImportTrialBalance.Keys.SourceTrialBalanceWorkpaperGuid);

                // The destination trial balance is looked up from the caller's guids, not from
                // anything stored in the workbook.
                var destinationTb = context.GetTrialBalance(binderGuid, workpaperGuid);
                // If this lookup returns null, SourceTrialBalanceGuid below falls back to
                // Guid.Empty even when the workbook holds a value for it.
                var sourceTb = context.GetTrialBalance(binderGuidProperty, trialBalanceWorkpaperGuidProperty);

                // CurrentPeriodColumn and PriorPeriodColumn use nested object initializers, which
                // set properties on the objects the constructor already created instead of
                // assigning new ones, so the constructor must create both.
                returnValue = new ImportEngagementTrialBalanceBalancesDocumentProperties()
                {
                    DestinationBinderGuid = !string.IsNullOrEmpty(GetWorkbookCustomDocProperty(workbook, ImportTrialBalance.Keys.DestinationBinderGuid)) 
                                                ? binderGuid : (BinderGuid)Guid.Empty,
                    DestinationTrialBalanceGuid = !string.IsNullOrEmpty(GetWorkbookCustomDocProperty(workbook, ImportTrialBalance.Keys.DestinationTbGuid)) && destinationTb!=null  
                                                    ? destinationTb.TrialBalanceGuid : (TrialBalanceGuid)Guid.Empty,
                    SourceClientGuid = (ClientGuid)GetWorkbookCustomDocProperty(workbook, ImportTrialBalance.Keys.SourceClientGuid),
                    SourceBinderGuid = (BinderGuid)GetWorkbookCustomDocProperty(workbook, ImportTrialBalance.Keys.SourceBinderGuid),
                    SourceTrialBalanceGuid = !string.IsNullOrEmpty(GetWorkbookCustomDocProperty(workbook, ImportTrialBalance.Keys.SourceTrialBalanceGuid)) && sourceTb!=null
                                             ? sourceTb.TrialBalanceGuid : (TrialBalanceGuid) Guid.Empty,
                    SourceWorkpaperGuid = (WorkpaperGuid)GetWorkbookCustomDocProperty(workbook, ImportTrialBalance.Keys.SourceTrialBalanceWorkpaperGuid),
                    CurrentPeriodColumn =
                    {
                        Import =
                            GetWorkbookCustomDocProperty(workbook, ImportTrialBalance.Keys.ImportCurrentPeriodColumn) ==
                            ImportTrialBalance.Values.ImportCurrentPeriodColumnYes,
                        Name = GetWorkbookCustomDocProperty(workbook, ImportTrialBalance.Keys.SourceCurrentPeriodColumnName),
                        Id = importCpbUid
                    },
                    PriorPeriodColumn =
                    {
                        Import =
                            GetWorkbookCustomDocProperty(workbook, ImportTrialBalance.Keys.ImportPriorPeriodColumn) ==
                            ImportTrialBalance.Values.ImportPriorPeriodBalanceYesValue,
                        Name = GetWorkbookCustomDocProperty(workbook, ImportTrialBalance.Keys.SourcePriorPeriodColumnName),
                        Id = importPpbUid
                    },

                    Append =
                        GetWorkbookCustomDocProperty(workbook,ImportTrialBalance.Keys.AppendOverwrite) == ImportTrialBalance.Values.Append,
                    ImportDate = isDateParsed ? importDate : (DateTime?)null,
                    DisplayLog = importEngagementTbSourceLogDisplayType
                };
            }

            return returnValue;
        }

        /// <summary>
        /// Reads the settings straight from the trial balance's file on disk instead of from an
        /// open workbook. tb must be non-null and implement IHostWorkpaperEntity, or the cast or
        /// the FilePath access throws. After the file is read, stored guids are swapped for values
        /// from Context where the stored ones are non-empty.
        /// </summary>
        public ImportEngagementTrialBalanceBalancesDocumentProperties
           GetProperties(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            ImportEngagementTrialBalanceBalancesDocumentProperties returnValue;
            using (var context = Context.Instance)
            {
                ITrialBalanceEntity tb = context.GetTrialBalance(binderGuid, workpaperGuid);
                string filePath = ((IHostWorkpaperEntity)tb).FilePath;
                // Files that FileExtensionHelper reports as Office Open XML are read as a package.
                // Every other file goes through DsoFileWrapper.
                if (FileExtensionHelper.IsOfficeOpenXml(filePath))
                {
                    returnValue = OpenXmlGetProperties(filePath);
                }
                else
                {
                    returnValue = BinaryGetProperties(filePath);
                }

                // A non-empty stored destination binder guid is only a flag. The value returned is
                // the caller's binderGuid, and an empty stored guid stays empty.
                if (returnValue.DestinationBinderGuid != null && !returnValue.DestinationBinderGuid.IsEmptyGuid)
                {
                    returnValue.DestinationBinderGuid = binderGuid;
                }

                // In the same way, a non-empty stored destination guid is replaced by the
                // looked-up trial balance's own guid.
                if (returnValue.DestinationTrialBalanceGuid != null && !returnValue.DestinationTrialBalanceGuid.IsEmptyGuid)
                {
                    returnValue.DestinationTrialBalanceGuid = tb.TrialBalanceGuid;
                }

                // Both source guids must be non-empty to attempt the lookup. If the lookup returns
                // null, the guid read from the file is kept, whereas the workbook overload falls
                // back to Guid.Empty in that case.
                if (returnValue.SourceBinderGuid != null && !returnValue.SourceBinderGuid.IsEmptyGuid &&
                    returnValue.SourceWorkpaperGuid != null && !returnValue.SourceWorkpaperGuid.IsEmptyGuid)
                {
                    var sourceTb = context.GetTrialBalance(returnValue.SourceBinderGuid, returnValue.SourceWorkpaperGuid);
                    returnValue.SourceTrialBalanceGuid = sourceTb != null ? sourceTb.TrialBalanceGuid : returnValue.SourceTrialBalanceGuid;
                }
            }

            return returnValue;
        }

        //Provides some basic verification on the guids to prevent head scratching over why that particular customdocprop is not working.
        public void VerifyGuids(ImportEngagementTrialBalanceBalancesDocumentProperties documentProperties)
        {
            // Checks each of the six guid fields against its expected kind. Both trial balance
            // guids go through IsTrialBalanceGuid, and DestinationBinderGuid and SourceBinderGuid
            // both go through IsBinderGuid.
            _guidVerifier.IsBinderGuid(documentProperties.DestinationBinderGuid);
            _guidVerifier.IsTrialBalanceGuid(documentProperties.DestinationTrialBalanceGuid);
            _guidVerifier.IsClientId(documentProperties.SourceClientGuid);
            _guidVerifier.IsBinderGuid(documentProperties.SourceBinderGuid);
            _guidVerifier.IsTrialBalanceGuid(documentProperties.SourceTrialBalanceGuid);
            _guidVerifier.IsWorkpapaerGuid(documentProperties.SourceWorkpaperGuid);
        }

        /// <summary>
        /// Returns an empty string for a null list, a missing name or a null value, and otherwise
        /// the first match's text. Unlike GetWorkbookCustomDocProperty, the name match is exact and
        /// case-sensitive.
        /// </summary>
        private string GetProperty(List<CustomPropertyValue> values, string name)
        {
            if (values == null) return string.Empty;
            var cpv = values.FirstOrDefault(v => v.PropertyName == name);
            if (cpv == null) return string.Empty;
            if (cpv.PropertyValue == null) return string.Empty;
            return cpv.PropertyValue.ToString();
        }

        /// <summary>
        /// Reads every custom property of a file through DsoFileWrapper and maps them by key with
        /// GetProperty. The List constructor needs cpv to be non-null after the call. Column ids
        /// and names are read only when the matching import flag equals the Yes constant, so
        /// leftovers from an earlier import are ignored here.
        /// </summary>
        private ImportEngagementTrialBalanceBalancesDocumentProperties BinaryGetProperties(string filePath)
        {
            CustomPropertyValue[] cpv;
            DsoFileWrapper dsoFile = new DsoFileWrapper();
            dsoFile.GetAllCustomDocumentProperties(filePath, out cpv);
            List<CustomPropertyValue> cpvList = new List<CustomPropertyValue>(cpv);

            var props = new ImportEngagementTrialBalanceBalancesDocumentProperties();
            props.DestinationBinderGuid = (BinderGuid)GetProperty(cpvList, ImportTrialBalance.Keys.DestinationBinderGuid);
            props.DestinationTrialBalanceGuid = (TrialBalanceGuid)GetProperty(cpvList, ImportTrialBalance.Keys.DestinationTbGuid);
            props.SourceClientGuid = (ClientGuid)GetProperty(cpvList, ImportTrialBalance.Keys.SourceClientGuid);
            props.SourceBinderGuid = (BinderGuid)GetProperty(cpvList, ImportTrialBalance.Keys.SourceBinderGuid);
            props.SourceTrialBalanceGuid = (TrialBalanceGuid)GetProperty(cpvList, ImportTrialBalance.Keys.SourceTrialBalanceGuid);
            props.SourceWorkpaperGuid = (WorkpaperGuid)GetProperty(cpvList, ImportTrialBalance.Keys.SourceTrialBalanceWorkpaperGuid);

            props.CurrentPeriodColumn.Import = GetProperty(cpvList, ImportTrialBalance.Keys.ImportCurrentPeriodColumn) == ImportTrialBalance.Values.ImportCurrentPeriodColumnYes;
            if (props.CurrentPeriodColumn.Import)
            {
                int id;
                // A failed parse leaves id at 0, which is stored as the column id.
                int.TryParse(GetProperty(cpvList, ImportTrialBalance.Keys.SourceCurrentPeriodColumnId), out id);
                props.CurrentPeriodColumn.Id = id;
                props.CurrentPeriodColumn.Name = GetProperty(cpvList, ImportTrialBalance.Keys.SourceCurrentPeriodColumnName);
            }

            props.PriorPeriodColumn.Import = GetProperty(cpvList, ImportTrialBalance.Keys.ImportPriorPeriodColumn) == ImportTrialBalance.Values.ImportPriorPeriodBalanceYesValue;
            if (props.PriorPeriodColumn.Import)
            {
                int id;
                int.TryParse(GetProperty(cpvList, ImportTrialBalance.Keys.SourcePriorPeriodColumnId), out id);
                props.PriorPeriodColumn.Id = id;
                props.PriorPeriodColumn.Name = GetProperty(cpvList, ImportTrialBalance.Keys.SourcePriorPeriodColumnName);
            }

            props.Append = GetProperty(cpvList, ImportTrialBalance.Keys.AppendOverwrite) == ImportTrialBalance.Values.Append;

            // ImportDate is never null on this path. A missing or unparsable date fails TryParse,
            // which sets dt to default(DateTime), and that value is stored.
            DateTime dt = new DateTime();
            DateTime.TryParse(GetProperty(cpvList, ImportTrialBalance.Keys.ImportDate), out dt);
            props.ImportDate = dt;

            // The true argument makes the name match case-insensitive, while the other two readers
            // match case-sensitively. On failure the enum's zero value is used.
            Enum.TryParse(GetProperty(cpvList, ImportTrialBalance.Keys.DisplayLog), true, out ImportEngagementTbSourceLogDisplayType importEngagementTbSourceLogDisplayType);
            props.DisplayLog = importEngagementTbSourceLogDisplayType;
            return props;
        }

        /// <summary>
        /// Reads the file's custom properties into a dictionary and fills the model by switching on
        /// each key. Keys must match the constants exactly, unknown keys are ignored, and keys that
        /// are absent leave the constructor's defaults. A null dictionary returns a fresh default
        /// model.
        /// </summary>
        private ImportEngagementTrialBalanceBalancesDocumentProperties OpenXmlGetProperties(string filePath)
        {
            var returnValue = new ImportEngagementTrialBalanceBalancesDocumentProperties();
            Dictionary<string, object> customDocumentProperties = CdpHelper.GetCustomDocumentProperties(filePath);

            if (customDocumentProperties != null)
            {
                foreach (var item in customDocumentProperties)
                {
                    switch (item.Key)
                    {
                        case ImportTrialBalance.Keys.DestinationBinderGuid:
                            returnValue.DestinationBinderGuid = (BinderGuid)Convert.ToString(item.Value);
                            break;
                        case ImportTrialBalance.Keys.DestinationTbGuid:
                            returnValue.DestinationTrialBalanceGuid = (TrialBalanceGuid)Convert.ToString(item.Value);
                            break;
                        case ImportTrialBalance.Keys.SourceClientGuid:
                            returnValue.SourceClientGuid = (ClientGuid)Convert.ToString(item.Value);
                            break;
                        case ImportTrialBalance.Keys.SourceBinderGuid:
                            returnValue.SourceBinderGuid = (BinderGuid)Convert.ToString(item.Value);
                            break;
                        case ImportTrialBalance.Keys.SourceTrialBalanceWorkpaperGuid:
                            returnValue.SourceWorkpaperGuid = (WorkpaperGuid)Convert.ToString(item.Value);
                            break;
                        case ImportTrialBalance.Keys.SourceTrialBalanceGuid:
                            returnValue.SourceTrialBalanceGuid = (TrialBalanceGuid)Convert.ToString(item.Value);
                            break;
                        case ImportTrialBalance.Keys.ImportCurrentPeriodColumn:
                            returnValue.CurrentPeriodColumn.Import =
                                Convert.ToString(item.Value) == ImportTrialBalance.Values.ImportCurrentPeriodColumnYes;
                            break;
                        case ImportTrialBalance.Keys.SourceCurrentPeriodColumnId:
                            int currentPeriodColumnId;
                            // A null value converts to an empty string, which fails TryParse, so a
                            // missing or non-numeric id becomes null rather than 0 as in the other
                            // readers.
                            returnValue.CurrentPeriodColumn.Id = int.TryParse(Convert.ToString(item.Value), out currentPeriodColumnId) ? currentPeriodColumnId : (int?)null;
                            break;
                        case ImportTrialBalance.Keys.SourceCurrentPeriodColumnName:
                            returnValue.CurrentPeriodColumn.Name = Convert.ToString(item.Value);
                            break;
                        case ImportTrialBalance.Keys.ImportPriorPeriodColumn:
                            returnValue.PriorPeriodColumn.Import =
                                Convert.ToString(item.Value) == ImportTrialBalance.Values.ImportPriorPeriodBalanceYesValue;
                            break;
                        case ImportTrialBalance.Keys.SourcePriorPeriodColumnId:
                            int priorPeriodColumnId;
                            returnValue.PriorPeriodColumn.Id = int.TryParse(Convert.ToString(item.Value), out priorPeriodColumnId) ? priorPeriodColumnId : (int?)null;
                            break;
                        case ImportTrialBalance.Keys.SourcePriorPeriodColumnName:
                            returnValue.PriorPeriodColumn.Name = Convert.ToString(item.Value);
                            break;
                        case ImportTrialBalance.Keys.AppendOverwrite:
                            returnValue.Append = Convert.ToString(item.Value) == ImportTrialBalance.Values.Append;
                            break;
                        case ImportTrialBalance.Keys.ImportDate:
                            DateTime parsedDate;
                            // A null value becomes an empty string, which fails to parse and gives
                            // a null ImportDate.
                            bool isValid = DateTime.TryParse(item.Value == null ? string.Empty : item.Value.ToString(), out parsedDate);
                            returnValue.ImportDate = isValid ? parsedDate : (DateTime?)null;
                            break;
                        case ImportTrialBalance.Keys.DisplayLog:
                            ImportEngagementTbSourceLogDisplayType importEngagementTbSourceLogDisplayType;
                            // A failed parse leaves the enum's zero value, which is assigned like
                            // any other.
                            Enum.TryParse(Convert.ToString(item.Value), out importEngagementTbSourceLogDisplayType);
                            returnValue.DisplayLog = importEngagementTbSourceLogDisplayType;
                            break;
                    }
                }

                // Runs after the loop, because keys arrive in dictionary order and the flag may
                // come after the id and name. Only the current period column is cleared; prior
                // period leftovers are kept even when that column is not imported.
                if (!returnValue.CurrentPeriodColumn.Import)
                {
                    returnValue.CurrentPeriodColumn.Id = null;
                    returnValue.CurrentPeriodColumn.Name = null;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Key comparison ignores case through ToUpper. Returns false for a null workbook and for
        /// workbooks whose name passes IsFensatiaXLA, without looking at their properties.
        /// </summary>
        public bool FindWorkbookCustomDocProperty(Workbook workbook, string key)
        {
            if (workbook == null)
            {
                return false;
            }

            var wb = workbook;

            if (!wb.Name.IsFensatiaXLA()){
                // Cast turns the COM collection into DocumentProperty items, and Any stops at the
                // first name that matches. A null key throws at key.ToUpper.
                if (((DocumentProperties)wb.CustomDocumentProperties).Cast<DocumentProperty>().Any(item => Convert.ToString(item.Name).ToUpper() == key.ToUpper()))
                {
                    return true;
                }
            }
            else
            {
                return false;
            }

            // Reached when no property name matches.
            return false;
        }

        /// <summary>
        /// Returns an empty string, never null, when the workbook is null, when its name passes
        /// IsFensatiaXLA, or when the key is missing. The match ignores case, and the first match is
        /// returned. Each call scans the whole property collection.
        /// </summary>
        public string GetWorkbookCustomDocProperty(Workbook workbook, string key)
        {
            string returnValue = "";

            if (workbook == null)
            {
                return returnValue;
            }

            var wb = workbook;
            
            if (wb.Name.IsFensatiaXLA())
            {
                return returnValue;
            }

            // Each item of the COM collection is cast to DocumentProperty by the foreach.
            foreach (DocumentProperty customDocumentProperty in (DocumentProperties)wb.CustomDocumentProperties)
            {
                if (Convert.ToString(customDocumentProperty.Name).ToUpper() == key.ToUpper())
                {
                    // Convert.ToString turns non-text values such as numbers or dates into text
                    // under the current culture, and turns a null value into an empty string.
                    return Convert.ToString(customDocumentProperty.Value);
                }
            }
            
            return returnValue;
        }

        /// <summary>
        /// Groups the property names, the reset text and the flag text. The Keys members must stay
        /// const, since OpenXmlGetProperties uses them as case labels.
        /// </summary>
        public class ImportTrialBalance
        {
            /// <summary>
            /// The property names shared by both writers and all three readers. Renaming one
            /// orphans the values already stored in existing workbooks under the old name.
            /// </summary>
            public class Keys
            {
                public const string DestinationBinderGuid = "ImportTB_DestBinderGUID";
                public const string DestinationTbGuid = "ImportTB_DestTBGUID";
                public const string SourceClientGuid = "ImportTB_ClientGUID";
                public const string SourceBinderGuid = "ImportTB_BinderGUID";
                public const string SourceTrialBalanceWorkpaperGuid = "ImportTB_TB";
                public const string SourceTrialBalanceGuid = "ImportTB_TBGUID";
                public const string ImportCurrentPeriodColumn = "ImportTB_SelectCPB";
                public const string SourceCurrentPeriodColumnName = "ImportTB_CPB";
                public const string SourceCurrentPeriodColumnId = "ImportTB_CPBUID";
                public const string ImportPriorPeriodColumn = "ImportTB_SelectPPB";
                public const string SourcePriorPeriodColumnName = "ImportTB_PPB";
                public const string SourcePriorPeriodColumnId = "ImportTB_PPBUID";
                public const string AppendOverwrite = "ImportTB_Append_Overwrite";
                public const string ImportDate = "ImportTB_ImportDate";
                public const string DisplayLog = "ImportTB_DisplayLOG";
            }

            /// <summary>
            /// One constant per key, paired with its key in ResetImportTrialBalanceProperties.
            /// Names do not always mirror the key: Destination goes with DestinationTbGuid and
            /// PpdUid with SourcePriorPeriodColumnId.
            /// </summary>
            public class ResetValues
            {
                public const string DestinationBinderGuid = "";
                public const string Destination = "";
                public const string ClientGuid = "";
                public const string BinderGuid = "";
                public const string Tb = "";
                public const string TbGuid = "";
                public const string SelectCpb = "";
                public const string Cpb = "";
                public const string CpbUid = "";
                public const string SelectPpb = "";
                public const string Ppb = "";
                public const string PpdUid = "";
                public const string AppendOverwrite = "";
                public const string ImportDate = "";
                public const string DisplayLog = "";
            }

            /// <summary>
            /// Readers compare only against the Yes constants and Append, so any other stored text,
            /// including the No constants, reads back as false.
            /// </summary>
            public class Values
            {
                // Current Period Balance
                public const string ImportCurrentPeriodColumnYes = "1";
                public const string ImportCurrentPeriodColumnNo = "0";

                // Prior Period balance 
                public const string ImportPriorPeriodBalanceNoValue = "0";
                public const string ImportPriorPeriodBalanceYesValue = "1";

                // Append Overwrite
                public const string Append = "1";
                public const string Overwrite = "0";
            }
        }
    }
}
