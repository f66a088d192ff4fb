/*
 * Typed get and set extension methods over the grouping-list option DataRow columns, used by the
 * M3 status logic. Some getters write 0 into a null cell before converting, so reading can modify
 * the row and change its RowState. The getters without that step pass the cell straight to
 * Convert, so a DBNull there raises an exception rather than giving a default.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions {
    [ExcludeFromCodeCoverage]
    public static class GroupingListOptionsQueryDataRowExtensions {
        public static string GetName(this DataRow row) {
            return row["GrpName"].ToString();
        }

        public static void SetName(this DataRow row, string name) {
            row["GrpName"] = name;
        }

        public static int GetId(this DataRow row) {
            return Convert.ToInt32(row["UID"]);
        }

        public static void SetId(this DataRow row, int id) {
            row["UID"] = id;
        }

        public static int GetTaxEntityNumber(this DataRow row) {
            return Convert.ToInt32(row["iTax"]);
        }

        public static void SetTaxEntityNumber(this DataRow row, int taxEntityNumber) {
            row["iTax"] = taxEntityNumber;
        }

        public static string GetDoNotDelete(this DataRow row) {
            return row["bNoDelete"].ToString();
        }

        public static void SetDoNotDelete(this DataRow row, string doNotDelete) {
            row["bNoDelete"] = doNotDelete;
        }

        /// <summary>
        /// A null VendorTypeID is stored as 0 in the row itself and then read back as 0.
        /// </summary>
        public static int GetVendorTypeId(this DataRow row) {
            if (row.IsNull("VendorTypeID")) {
                row["VendorTypeID"] = 0;
            }
            return Convert.ToInt32(row["VendorTypeID"]);
        }

        public static void SetVendorTypeId(this DataRow row, int vendorTypeId) {
            row["VendorTypeID"] = vendorTypeId;
        }

        public static string GetRowIsSelected(this DataRow row) {
            return row["Selected"].ToString();
        }

        public static void SetRowIsSelected(this DataRow row, string selected) {
            row["Selected"] = selected;
        }

        /// <summary>
        /// A null flag is stored as 0 and read as false. Convert.ToBoolean treats any nonzero
        /// number as true.
        /// </summary>
        public static bool GetM3StatusIsSelected(this DataRow row) {
            if (row.IsNull("M3IsSelected")) {
                row["M3IsSelected"] = 0;
            }
            return Convert.ToBoolean(row["M3IsSelected"]);
        }

        /// <summary>
        /// The parameter named sequence carries the selection flag.
        /// </summary>
        public static void SetM3StatusIsSelected(this DataRow row, bool sequence) {
            row["M3IsSelected"] = sequence;
        }

        /// <summary>
        /// A null Sequence is stored as 0 and then returned as 0.
        /// </summary>
        public static int GetSequence(this DataRow row) {
            if (row.IsNull("Sequence")) {
                row["Sequence"] = 0;
            }
            return Convert.ToInt32(row["Sequence"]);
        }

        public static void SetSequence(this DataRow row, int sequence) {
            row["Sequence"] = sequence;
        }

        /// <summary>
        /// A null iM3Status is written back as 0, which GetGroupingListM3Status uses for an
        /// ineligible, unselected row.
        /// </summary>
        public static int GetM3Status(this DataRow row) {
            if (row.IsNull("iM3Status")) {
                row["iM3Status"] = 0;
            }
            return Convert.ToInt32(row["iM3Status"]);
        }

        /// <summary>
        /// Passing null clears the cell to DBNull; the next GetM3Status call turns it into 0.
        /// </summary>
        public static void SetM3Status(this DataRow row, int? m3Status) {
            row["iM3Status"] = (object)m3Status ?? DBNull.Value;
        }

        public static int GetCreationYear(this DataRow row) {
            return Convert.ToInt32(row["iYear"]);
        }
        
        public static void SetCreationYear(this DataRow row, int creationYear) {
            row["iYear"] = creationYear;
        }
    }
}
