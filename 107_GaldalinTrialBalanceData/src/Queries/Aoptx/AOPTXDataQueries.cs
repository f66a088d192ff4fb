/*
 * Reads vendor lists, vendor years, tax lines and option codes from a database and maps each row
 * into a data model. The database is reached through data contexts made by an injected factory.
 * GetAllTaxLines and GetAllTaxOptionCodes switch on the vendor id to a per-vendor reader. Each
 * reader builds a table name from the vendor id and year, confirms the table exists, then selects
 * every row from it. Every query and existence check creates its own context and disposes it, so
 * no connection is held between calls. Unhandled vendor ids and missing tables give an empty list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Diagnostics;
using Galdalin.TrialBalance.Data.DataModels.Aoptx;

namespace Galdalin.TrialBalance.Data.Queries.Aoptx
{
    [LogExceptions]
    public class AoptxDataQueries : IAoptxDataQueries
    {
        /// <summary>
        /// Invoked once per query and once per table-existence check, and each context it returns
        /// is disposed by the calling using block, so every call must hand out a fresh, usable
        /// context.
        /// </summary>
        private readonly Func<IAoptxDataContext> _dataContextFactory;

        public AoptxDataQueries(Func<IAoptxDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Returns one model per row of LU_TaxVendor, in the order the reader yields them; an empty
        /// table gives an empty list.
        /// </summary>
        public List<TaxVendorDataModel> GetAllAoptxVendors()
        {
            var vendors = new List<TaxVendorDataModel>();

            // The command comes from the context's connection, and the using blocks dispose the
            // reader, then the command, then the context.
            using (var dataContext = _dataContextFactory.Invoke())
            using (var command = dataContext.GetConnection().CreateCommand())
            {
                // SELECT * with values fetched by column name means only the column names matter,
                // not their order in the table.
                command.CommandText = "SELECT * FROM LU_TaxVendor";
                command.CommandType = System.Data.CommandType.Text;

                using (var reader = command.ExecuteReader())
                {
                    // The null check ends the loop without reading if the command gives back no
                    // reader.
                    while (reader != null && reader.Read())
                    {
                        vendors.Add(new TaxVendorDataModel
                        {
                            AoptxVendorId = reader.GetShort("TaxVendorId"),
                            Description = reader.GetString("Description")
                        });
                    }
                }
            }

            return vendors;
        }

        /// <summary>
        /// Only vendor.AoptxVendorId is used, passed as a parameter rather than joined into the SQL
        /// text; a vendor with no matching rows yields an empty list.
        /// </summary>
        public List<TaxVendorYearDataModel> GetAllAoptxVendorYears(TaxVendorDataModel vendor)
        {
            var vendorYears = new List<TaxVendorYearDataModel>();

            using (var dataContext = _dataContextFactory.Invoke())
            using (var command = dataContext.GetConnection().CreateCommand())
            {
                command.CommandText = "SELECT * FROM TaxYears WHERE TaxVendorId = @1";
                command.CommandType = System.Data.CommandType.Text;
                command.Parameters.AddWithValue("@1", vendor.AoptxVendorId);

                using (var reader = command.ExecuteReader())
                {
                    while (reader != null && reader.Read())
                    {
                        // A null TaxVendorId or TaxYear becomes -1. Such a model passed to
                        // GetAllTaxLines for vendor 1 builds its table name from -1 % 2000, which
                        // in C# is -1, giving a name ending in -1.
                        vendorYears.Add
                        (
                            new TaxVendorYearDataModel
                            {
                                AoptxVendorId = reader.GetNullableShort("TaxVendorId") ?? -1,
                                Year = reader.GetNullableInt("TaxYear") ?? -1
                            }
                        );
                    }
                }
            }

            return vendorYears;
        }

        /// <summary>
        /// Dispatches vendor ids 1 to 5 to their own readers, each mapping its own column set. Any
        /// other id returns an empty list without touching the database.
        /// </summary>
        public List<TaxLineDataModel> GetAllTaxLines(TaxVendorYearDataModel vendorYear)
        {
            switch (vendorYear.AoptxVendorId)
            {
                case 1: // MELRILIX
                    return GetAllMelrilixTaxLines(vendorYear);

                case 2: // GoSystem
                    return GetAllGoSystemTaxLines(vendorYear);

                case 3: // Lacerte
                    return GetAllLacerteTaxLines(vendorYear);

                case 4: // MELRILIX Canada
                    return GetAllMelrilixCanTaxLines(vendorYear);

                case 5: // MELRILIX Australia
                    return GetAllMelrilixAusTaxLines(vendorYear);

                default:
                    return new List<TaxLineDataModel>();
            }
        }

        /// <summary>
        /// Vendor 1 reader, with column reads gated by year so that older tables lacking newer
        /// columns can still be read. For 2004, OptionCode and GroupType come back empty and
        /// AccountClassId, DefaultM3 and Sequence null. For 2005, those four year-gated columns are
        /// read but OptionCode stays empty. From 2006 on, every listed column is read.
        /// </summary>
        private List<TaxLineDataModel> GetAllMelrilixTaxLines(TaxVendorYearDataModel vendorYear)
        {
            var tableName = GetAoptxTableName(vendorYear);

            // Checking first makes a year with no table give an empty list instead of running a
            // SELECT against a table that is not there; the check opens its own context, separate
            // from the one used below.
            if (!IsTableExists(tableName))
            {
                return new List<TaxLineDataModel>();
            }

            var taxLines = new List<TaxLineDataModel>();
            using (var dataContext = _dataContextFactory.Invoke())
            using (var command = dataContext.GetConnection().CreateCommand())
            {
                // A table name is an identifier and cannot be passed as a SQL parameter, so the
                // name from GetAoptxTableName is joined into the text.
                command.CommandText = @"SELECT * 
                        FROM " + tableName;

                command.CommandType = System.Data.CommandType.Text;

                using (var reader = command.ExecuteReader())
                {
                    while (reader != null && reader.Read())
                    {
                        // bDetail is read through its ordinal with the standard GetBoolean, while
                        // the other columns go through name-based helpers; PropertyNumber is a
                        // nullable int and SignFactor and RecordFormat nullable shorts.
                        taxLines.Add(new TaxLineDataModel
                        {
                            TaxEntityId = reader.GetInt("Client Type Uid"),
                            Index = reader.GetString("AO Code"),
                            TaxCode = reader.GetString("Tax Code"),
                            QuiklinkCode = reader.GetString("QuiklinkTaxCode"),
                            OptionCode = vendorYear.Year >= 2006 ? reader.GetString("OptionCodeID") : string.Empty,
                            PropertyNumber = reader.GetNullableInt("Property Number"),
                            Description = reader.GetString("MELRILIX Description"),
                            AccountType = reader.GetString("Type"),
                            AccountClassId = vendorYear.Year >= 2005 ? reader.GetNullableInt("AccClassId") : null,
                            Detail = reader.GetBoolean(reader.GetOrdinal("bDetail")),
                            SignFactor = reader.GetNullableShort("Balance Or Income"),
                            DefaultM3 = vendorYear.Year >= 2005 ? reader.GetNullableInt("iM3Default") : (int?)null,
                            RecordFormat = reader.GetNullableShort("Record Format"),
                            GroupType = vendorYear.Year >= 2005 ? reader.GetString("GroupType") : string.Empty,
                            Sequence = vendorYear.Year >= 2005 ? reader.GetNullableInt("Sequence") : (int?)null
                        });
                    }
                }
            }

            return taxLines;
        }

        /// <summary>
        /// Vendor 2 reader, filling only TaxEntityId, Index, TaxCode, Description and Detail, with
        /// Description taken from a plain Description column; every other TaxLineDataModel property
        /// keeps its default.
        /// </summary>
        private List<TaxLineDataModel> GetAllGoSystemTaxLines(TaxVendorYearDataModel vendorYear)
        {
            var tableName = GetAoptxTableName(vendorYear);

            if (!IsTableExists(tableName))
            {
                return new List<TaxLineDataModel>();
            }

            var taxLines = new List<TaxLineDataModel>();
            using (var dataContext = _dataContextFactory.Invoke())
            using (var command = dataContext.GetConnection().CreateCommand())
            {
                // The interpolated string builds the same SQL text as the concatenation used by
                // the other readers.
                command.CommandText = $@"SELECT * 
                        FROM {tableName}";

                command.CommandType = System.Data.CommandType.Text;

                using (var reader = command.ExecuteReader())
                {
                    while (reader != null && reader.Read())
                    {
                        taxLines.Add(new TaxLineDataModel
                        {
                            TaxEntityId = reader.GetInt("Client Type Uid"),
                            Index = reader.GetString("AO Code"),
                            TaxCode = reader.GetString("Tax Code"),
                            Description = reader.GetString("Description"),
                            Detail = reader.GetBoolean(reader.GetOrdinal("bDetail")),
                        });
                    }
                }
            }

            return taxLines;
        }

        /// <summary>
        /// Vendor 3 reader, with the same columns as vendor 2 plus SignFactor from Balance Or
        /// Income.
        /// </summary>
        private List<TaxLineDataModel> GetAllLacerteTaxLines(TaxVendorYearDataModel vendorYear)
        {
            var tableName = GetAoptxTableName(vendorYear);

            if (!IsTableExists(tableName))
            {
                return new List<TaxLineDataModel>();
            }

            var taxLines = new List<TaxLineDataModel>();
            using (var dataContext = _dataContextFactory.Invoke())
            using (var command = dataContext.GetConnection().CreateCommand())
            {
                command.CommandText = $@"SELECT * 
                        FROM {tableName}";

                command.CommandType = System.Data.CommandType.Text;

                using (var reader = command.ExecuteReader())
                {
                    while (reader != null && reader.Read())
                    {
                        taxLines.Add(new TaxLineDataModel
                        {
                            TaxEntityId = reader.GetInt("Client Type Uid"),
                            Index = reader.GetString("AO Code"),
                            TaxCode = reader.GetString("Tax Code"),
                            Description = reader.GetString("Description"),
                            Detail = reader.GetBoolean(reader.GetOrdinal("bDetail")),
                            SignFactor = reader.GetNullableShort("Balance Or Income"),
                        });
                    }
                }
            }

            return taxLines;
        }

        /// <summary>
        /// Vendor 4 reader, mapping the full vendor 1 column set with no year checks. Because its
        /// table name is always Can, every vendor 4 year reads the same rows.
        /// </summary>
        private List<TaxLineDataModel> GetAllMelrilixCanTaxLines(TaxVendorYearDataModel vendorYear)
        {
            var tableName = GetAoptxTableName(vendorYear);

            if (!IsTableExists(tableName))
            {
                return new List<TaxLineDataModel>();
            }

            var taxLines = new List<TaxLineDataModel>();
            using (var dataContext = _dataContextFactory.Invoke())
            using (var command = dataContext.GetConnection().CreateCommand())
            {
                command.CommandText = @"SELECT * 
                        FROM " + tableName;

                command.CommandType = System.Data.CommandType.Text;

                using (var reader = command.ExecuteReader())
                {
                    while (reader != null && reader.Read())
                    {
                        taxLines.Add(new TaxLineDataModel
                        {
                            TaxEntityId = reader.GetInt("Client Type Uid"),
                            Index = reader.GetString("AO Code"),
                            TaxCode = reader.GetString("Tax Code"),
                            QuiklinkCode = reader.GetString("QuiklinkTaxCode"),
                            OptionCode = reader.GetString("OptionCodeID"),
                            PropertyNumber = reader.GetNullableInt("Property Number"),
                            Description = reader.GetString("MELRILIX Description"),
                            AccountType = reader.GetString("Type"),
                            AccountClassId = reader.GetNullableInt("AccClassId"),
                            Detail = reader.GetBoolean(reader.GetOrdinal("bDetail")),
                            SignFactor = reader.GetNullableShort("Balance Or Income"),
                            DefaultM3 = reader.GetNullableInt("iM3Default"),
                            RecordFormat = reader.GetNullableShort("Record Format"),
                            GroupType = reader.GetString("GroupType"),
                            Sequence = reader.GetNullableInt("Sequence")
                        });
                    }
                }
            }

            return taxLines;
        }

        /// <summary>
        /// Vendor 5 reader, with the same mapping as vendor 4 and no year checks, but its table
        /// changes with the year: 2015 reads AUS15 and 2009 reads AUS9.
        /// </summary>
        private List<TaxLineDataModel> GetAllMelrilixAusTaxLines(TaxVendorYearDataModel vendorYear)
        {
            var tableName = GetAoptxTableName(vendorYear);

            if (!IsTableExists(tableName))
            {
                return new List<TaxLineDataModel>();
            }

            var taxLines = new List<TaxLineDataModel>();
            using (var dataContext = _dataContextFactory.Invoke())
            using (var command = dataContext.GetConnection().CreateCommand())
            {
                command.CommandText = @"SELECT * 
                        FROM " + tableName;

                command.CommandType = System.Data.CommandType.Text;

                using (var reader = command.ExecuteReader())
                {
                    while (reader != null && reader.Read())
                    {
                        taxLines.Add(new TaxLineDataModel
                        {
                            TaxEntityId = reader.GetInt("Client Type Uid"),
                            Index = reader.GetString("AO Code"),
                            TaxCode = reader.GetString("Tax Code"),
                            QuiklinkCode = reader.GetString("QuiklinkTaxCode"),
                            OptionCode = reader.GetString("OptionCodeID"),
                            PropertyNumber = reader.GetNullableInt("Property Number"),
                            Description = reader.GetString("MELRILIX Description"),
                            AccountType = reader.GetString("Type"),
                            AccountClassId = reader.GetNullableInt("AccClassId"),
                            Detail = reader.GetBoolean(reader.GetOrdinal("bDetail")),
                            SignFactor = reader.GetNullableShort("Balance Or Income"),
                            DefaultM3 = reader.GetNullableInt("iM3Default"),
                            RecordFormat = reader.GetNullableShort("Record Format"),
                            GroupType = reader.GetString("GroupType"),
                            Sequence = reader.GetNullableInt("Sequence")
                        });
                    }
                }
            }

            return taxLines;
        }

        /// <summary>
        /// Only MELRILIX (vendor 1) has option code tables. Every other vendor gets an empty list.
        /// </summary>
        public List<TaxOptionCodeDataModel> GetAllTaxOptionCodes(TaxVendorYearDataModel vendorYear)
        {
            switch (vendorYear.AoptxVendorId)
            {
                case 1:
                    return GetAllMelrilixTaxOptionCodes(vendorYear);

                default:
                    return new List<TaxOptionCodeDataModel>();
            }
        }

        /// <summary>
        /// Builds the year's option code table name itself rather than through GetAoptxTableName,
        /// with the same unpadded suffix: 2015 reads OptionCodes15 and 2009 reads OptionCodes9. A
        /// missing table gives an empty list.
        /// </summary>
        private List<TaxOptionCodeDataModel> GetAllMelrilixTaxOptionCodes(TaxVendorYearDataModel vendorYear)
        {
            var tableName = "OptionCodes" + (vendorYear.Year % 2000);
            if (!IsTableExists(tableName))
            {
                return new List<TaxOptionCodeDataModel>();
            }

            var taxOptionCodes = new List<TaxOptionCodeDataModel>();
            using (var dataContext = _dataContextFactory.Invoke())
            using (var command = dataContext.GetConnection().CreateCommand())
            {
                command.CommandText = @"SELECT * 
                        FROM " + tableName;

                command.CommandType = System.Data.CommandType.Text;

                using (var reader = command.ExecuteReader())
                {
                    while (reader != null && reader.Read())
                    {
                        // The five entity flags C-Corp, S-Corp, Partnership, Exempt and Individual
                        // are each read through their ordinal as booleans. Index is a nullable
                        // int, while Id, Code and Description use the string helper.
                        taxOptionCodes.Add(new TaxOptionCodeDataModel
                        {
                            Index = reader.GetNullableInt("Index Number"),
                            Id = reader.GetString("OptionCodeID"),
                            Code = reader.GetString("OptionCode"),
                            Description = reader.GetString("OptionCodeDescription"),
                            CCorp = reader.GetBoolean(reader.GetOrdinal("C-Corp")),
                            SCorp = reader.GetBoolean(reader.GetOrdinal("S-Corp")),
                            Partnership = reader.GetBoolean(reader.GetOrdinal("Partnership")),
                            Exempt = reader.GetBoolean(reader.GetOrdinal("Exempt")),
                            Individual = reader.GetBoolean(reader.GetOrdinal("Individual")),
                        });
                    }
                }
            }

            return taxOptionCodes;
        }

        /// <summary>
        /// Looks the name up in the connection's Tables schema collection, so each call opens a
        /// context and walks the table list the provider reports.
        /// </summary>
        private bool IsTableExists(string tableName)
        {
            // Both sides are upper-cased, so "melrilix15" matches a table stored as "MELRILIX15".
            tableName = tableName.ToUpper();

            using (var dataContext = _dataContextFactory.Invoke())
            {
                // Any stops at the first name that matches after upper-casing; with no match,
                // including an empty schema list, the result is false.
                return dataContext.GetConnection().GetSchema("Tables").AsEnumerable().Any(t => t["TABLE_NAME"].ToString().ToUpper() == tableName);
            }
        }

        /// <summary>
        /// Builds the per-vendor, per-year table name from the last digits of the year: 2015 gives
        /// "MELRILIX15" and 2005 gives "MELRILIX5", with no zero padding. MELRILIX Canada (4) always maps to the
        /// single table "Can", whatever the year. Unknown vendor ids give null.
        /// </summary>
        public static string GetAoptxTableName(TaxVendorYearDataModel vendorYear)
        {
            switch (vendorYear.AoptxVendorId)
            {
                // The % 2000 suffix comes from the full year, so 2015 gives 15, and a year such as
                // 2100 would give 100.
                case 1: return "MELRILIX" + (vendorYear.Year % 2000);
                case 2: return "FastTax" + (vendorYear.Year % 2000);
                case 3: return "Lacerte" + (vendorYear.Year % 2000);
                case 4: return "Can";
                case 5: return "AUS" + (vendorYear.Year % 2000);
                default:
                    return null;
            }

        }
    }
}
