/*
 * Reads conversion-table metadata and conversion rows from a database reached through a context
 * factory whose connection exposes `GetSchema` and `CreateCommand`. `GetConversionTables` lists
 * the schema's tables, normalises each name and derives its import source, tax year, table type,
 * vendor and converter index purely from name patterns through the private parsers.
 * `GetTaxGroupingConversions` and `GetClassificationConversions` then read a chosen table by
 * column position, with the name made bracket-safe by `QuoteTableName`. Each call creates and
 * disposes its own context, so only the factory is shared between calls. Most methods trace any
 * exception and rethrow it unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Data.DataModels.AoConvert;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Trace = Galdalin.CommonLibrary.Tracing.GaldalinTrace;

namespace Galdalin.TrialBalance.Data.Queries.AoConvert
{
    public class AoConvertDataQueries : IAoConvertDataQueries
    {
        /// <summary>
        /// Invoked once per query method; every context it returns is disposed by the `using` block
        /// at the end of that call.
        /// </summary>
        private readonly Func<IAoConvertDataContext> _dataContextFactory;

        public AoConvertDataQueries(Func<IAoConvertDataContext> dataContextFactory)
        {
            try
            {
                _dataContextFactory = dataContextFactory;
            }
            catch (Exception ex)
            {
                Trace.WriteException(ex);
                throw;
            }
        }

        public List<ConversionTableDataModel> GetConversionTables()
        {
            try
            {
                var result = new List<ConversionTableDataModel>();

                using (var cntx = _dataContextFactory())
                {
                    var conn = cntx.GetConnection();

                    // The "Tables" schema collection yields one row per table, and only its
                    // TABLE_NAME column is used.
                    var jetSchema = conn.GetSchema("Tables");

                    if (jetSchema != null && jetSchema.Rows.Count > 0)
                    {
                        foreach (DataRow row in jetSchema.Rows)
                        {
                            // Trimming and upper-casing here is needed because every parser below
                            // matches with case-sensitive `StartsWith`, `EndsWith`, `Contains` or
                            // `Equals` on upper-case literals.
                            var tableName = Convert.ToString(row["TABLE_NAME"]).Trim().ToUpper();
                            var importSource = ParseImportSource(tableName);

                            // A table is kept only if its name has one of the four recognised
                            // prefixes and does not start with CONVERTER. For example, "FX_FA2008"
                            // is kept with source `OasysDotNet`, while a name with no such prefix
                            // is dropped.
                            if (!tableName.StartsWith("CONVERTER") && importSource != ImportSourceType.None)
                            {
                                // `IsCanada` is true only when the vendor parse gives `GIFI2006`.
                                // A name that also contains "PRO" parses as `ProSystem` instead,
                                // so it is not flagged.
                                result.Add(new ConversionTableDataModel
                                {
                                    TableName = tableName,
                                    TaxYear = ParseTaxYear(tableName),
                                    ImportSource = importSource,
                                    AoConvertTableType = ParseAoConvertTableType(tableName),
                                    TaxVendor = ParseTaxVendor(tableName),
                                    ConverterIndex = ParseConverterIndex(tableName),
                                    IsCanada = ParseTaxVendor(tableName) == TaxVendorType.GIFI2006
                                });
                            }
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                Trace.WriteException(ex);
                throw;
            }
        }

        public List<TaxGroupingConversionDataModel> GetTaxGroupingConversions(string tableName)
        {
            try
            {
                var result = new List<TaxGroupingConversionDataModel>();

                using (var cntx = _dataContextFactory())
                using (var cmd = cntx.GetConnection().CreateCommand())
                {
                    // A table name cannot be bound as a parameter, so it is spliced into the SQL
                    // text after bracket quoting.
                    cmd.CommandText = $@"SELECT * 
                        FROM {QuoteTableName(tableName)}";

                    cmd.CommandType = CommandType.Text;

                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr != null && rdr.Read())
                        {
                            // Columns are taken by position. Column 0 must hold an integer tax
                            // type, and columns 1 to 3 hold the engagement grouping, external
                            // grouping and description, so the table needs at least four columns
                            // in that order.
                            var taxType = rdr.GetInt(rdr.GetName(0));
                            var engGroup = rdr.GetNonNullString(rdr.GetName(1)).Trim();
                            var extGroup = rdr.GetNonNullString(rdr.GetName(2)).Trim();
                            var description = rdr.GetNonNullString(rdr.GetName(3)).Trim();

                            // The check runs after trimming, so rows whose engagement grouping is
                            // empty or only whitespace are skipped.
                            if (!string.IsNullOrEmpty(engGroup))
                            {
                                var row = CreateTaxGroupingConversionDataModel(engGroup, extGroup, taxType, description);

                                result.Add(row);
                            }
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                Trace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// The engagement grouping goes through `CreateFromGroupIndex` and the external one through
        /// `CreateFromGroupingIndex`. An empty external grouping becomes null instead of being
        /// parsed, and the integer cast to `TaxType` does no range check.
        /// </summary>
        private static TaxGroupingConversionDataModel CreateTaxGroupingConversionDataModel(string engagementGrouping, string externalGrouping, int taxType, string description)
        {
            try
            {
                var engGroup = GroupingIdentity.CreateFromGroupIndex(engagementGrouping);
                var extGroup = !string.IsNullOrEmpty(externalGrouping) ? GroupingIdentity.CreateFromGroupingIndex(externalGrouping) : null;

                var row = new TaxGroupingConversionDataModel
                {
                    TaxType = (TaxType)taxType,
                    EngagementGrouping = engGroup,
                    ExternalGrouping = extGroup,
                    Description = description
                };

                return row;
            }
            catch (Exception ex)
            {
                Trace.WriteException(ex);
                throw;
            }
        }

        public List<ClassificationConversionDataModel> GetClassificationConversions(string tableName)
        {

            try
            {
                var result = new List<ClassificationConversionDataModel>();

                using (var cntx = _dataContextFactory())
                using (var cmd = cntx.GetConnection().CreateCommand())
                {
                    cmd.CommandText = $@"SELECT * 
                        FROM {QuoteTableName(tableName)}";

                    cmd.CommandType = CommandType.Text;

                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr != null && rdr.Read())
                        {
                            // Unlike the tax grouping read, every row is added here, including
                            // rows whose values are all blank.
                            result.Add(new ClassificationConversionDataModel()
                            {
                                EngagementAccountClassification = rdr.GetNonNullString(rdr.GetName(0)).Trim(),
                                EngagementRatioClassification = rdr.GetNonNullString(rdr.GetName(1)).Trim(),
                                ExternalClassification = rdr.GetNonNullString(rdr.GetName(2)).Trim(),
                                Description = rdr.GetNonNullString(rdr.GetName(3)).Trim()
                            });
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                Trace.WriteException(ex);
                throw;
            }
        }

        #region Private Methods

        private static string QuoteTableName(string tableName)
        {
            // Every ']' is removed so the name cannot close the bracket early, and null becomes
            // "[]". For example, "A]B" yields "[AB]".
            return "[" + (tableName ?? string.Empty).Replace("]", string.Empty) + "]";
        }

        /// <summary>
        /// CWUS_FAYYYY
        /// CWCAN_FAYYYY
        /// FX_FAYYYY
        /// CSAUS_FAYYYY
        /// </summary>
        private static ImportSourceType ParseImportSource(string tableName)
        {
            try
            {
                // The four prefixes cannot overlap, so the order of checks does not change the
                // result. CWUS_ and CWCAN_ both map to the same source.
                if (tableName.StartsWith("CSAUS_"))
                {
                    return ImportSourceType.Support;
                }

                if (tableName.StartsWith("CWUS_"))
                {
                    return ImportSourceType.SyvoFenAmericas;
                }
                
                if (tableName.StartsWith("CWCAN_"))
                {
                    return ImportSourceType.SyvoFenAmericas;
                }

                if (tableName.StartsWith("FX_"))
                {
                    return ImportSourceType.OasysDotNet;
                }

                return ImportSourceType.None;
            }
            catch (Exception ex)
            {
                Trace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// XXX_YYYY_CLASS = AoConvertTableType.Class
        /// XXX_FAYYYY     = AoConvertTableType.General
        /// </summary>
        /// <param name="tableName"></param>
        private static AoConvertTableType ParseAoConvertTableType(string tableName)
        {
            try
            {
                // Only the _CLASS suffix is tested; any other name, including one without a year,
                // counts as General.
                if (tableName.EndsWith("_CLASS"))
                {
                    return AoConvertTableType.Class;
                }

                return AoConvertTableType.General;
            }
            catch (Exception ex)
            {
                Trace.WriteException(ex);
                throw;
            }
        }


        /// <summary>
        /// YYYYPROYY = TaxVendorType.ProSystem
        /// YYYY_LAC  = TaxVendorType.Lacerte
        /// </summary>
        private static TaxVendorType ParseTaxVendor(string tableName)
        {
            try
            {
                // "PRO" is matched anywhere in the name and is checked before the suffix tests, so
                // it wins. For example, "CWUS_08PRO08_LAC" gives `ProSystem`, not `Lacerte`.
                if (tableName.Contains("PRO"))
                {
                    return TaxVendorType.ProSystem;
                }

                if (tableName.EndsWith("_LAC"))
                {
                    return TaxVendorType.Lacerte;
                }

                if (tableName.EndsWith("_GOS"))
                {
                    return TaxVendorType.Other;
                }

                if (tableName.EndsWith("_GIFI2006"))
                {
                    return TaxVendorType.GIFI2006;
                }

                return TaxVendorType.None;
            }
            catch (Exception ex)
            {
                Trace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// CONVERTERLAC = CONVERTERLAC
        /// CONVERTERPROYY = CONVERTERPROYY
        /// CONVERTEROTHERS = CONVERTEROTHERS
        /// </summary>
        private static GaldalinTbTaxConverterIndex ParseConverterIndex(string tableName)
        {
            try
            {
                // Any name beginning with CONVERTERPRO matches, whatever year digits follow, while
                // the Lacerte and Others entries need an exact whole-name match.
                if (tableName.StartsWith("CONVERTERPRO"))
                {
                    return GaldalinTbTaxConverterIndex.ProSystem2007andHighter;
                }

                if (tableName.Equals("CONVERTERLAC"))
                {
                    return GaldalinTbTaxConverterIndex.Lacerte;
                }

                if (tableName.Equals("CONVERTEROTHERS"))
                {
                    return GaldalinTbTaxConverterIndex.Others;
                }

                return GaldalinTbTaxConverterIndex.None;
            }
            catch (Exception ex)
            {
                Trace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// CWUS_FA0508
        /// CWCAN_FA0508
        /// FX_FA0508
        /// XXX_08PRO08_DEFTAX
        /// XXX_08PROLOD META
        /// XXX_09PROLOD META
        /// </summary>
        private static int ParseTaxYear(string tableName)
        {
            try
            {
                var result = 0;

                // The text `FindAfter` returns for "PRO" must parse as an integer, which is then
                // added to 2000. If it returned "08", the year would be 2008. When parsing fails
                // the year stays 0.
                var taxYear = GlobalFunctions.FindAfter(tableName, "PRO");
                if (int.TryParse(taxYear, out var year))
                {
                    result = 2000 + year;
                }

                return result;
            }
            catch (Exception ex)
            {
                Trace.WriteException(ex);
                throw;
            }
        }

        #endregion

    }
}
