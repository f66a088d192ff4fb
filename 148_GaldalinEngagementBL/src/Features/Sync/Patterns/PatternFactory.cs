/*
 * Maps a table name, sometimes with a suffix after a colon, to the pattern objects that the sync
 * library applies to that table. These are identifier, comparison, preserve and subset patterns,
 * each built from column names, and each call creates new instances. The four methods are
 * independent switches, so a name can match in one and fall to the default in another. For
 * example, "CFR" gets a two-column comparison but no identifier pattern.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;

#endregion

namespace Galdalin.Engagement.BL.Features.Sync.Patterns {
	public class PatternFactory : IPatternFactory {
		#region IPatternFactory Implementation

		/// <summary>
		/// Method to create the IdentifierPattern
		/// </summary>
		/// <param name="tableName">Table Name for the grouping</param>
		/// <returns></returns>
		public virtual IIdentifierPattern CreateIdentifierPattern( string tableName ) {
			// Matching is exact and case-sensitive.
			switch ( tableName ) {
				case "Binder": {
						return new IdentifierPatternGuid( "bid" );
					}
				// Binder:DCDR and BinderDeleted are separate cases, but they build the same bid
				// pattern that Binder does.
				case "Binder:DCDR":
				case "BinderDeleted": {
						return new IdentifierPatternGuid( "bid" );
					}
				case "BinderHist": {
						return new IdentifierPatternGuid( "BinderHistGuid" );
					}
				case "Doc": {
						return new IdentifierPatternGuid( "did" );
					}
				case "DocConflict": {
						throw new NotImplementedException();
					}
				case "DocHist": {
						return new IdentifierPatternGuid( "DocHistGuid" );
					}
				case "DocNote": {
						return new IdentifierPatternGuid( "DocNoteGuid" );
					}
				// A composite key has one pattern per column. NoteTo rows with the same
				// DocNoteGuid but a different staffguid count as different rows.
				case "NoteTo": {
						return new IdentifierPatternMultipleColumn( new List<IIdentifierPattern> {
							new IdentifierPatternGuid( "DocNoteGuid" ),
							new IdentifierPatternGuid( "staffguid" )
						} );
					}
				// DocSignOff mixes column types: two Guid columns and a short SignOffTypeID, each
				// read by its own pattern.
				case "DocSignOff": {
						return new IdentifierPatternMultipleColumn( new List<IIdentifierPattern> {
							new IdentifierPatternGuid( "did" ),
							new IdentifierPatternGuid( "signoffby" ),
							new IdentifierPatternShort( "SignOffTypeID" )
						} );
					}
				// Prior has no Guid key; a row is identified by its period number and year, both
				// read as short.
				case "Prior": {
						return new IdentifierPatternMultipleColumn( new List<IIdentifierPattern> {
							new IdentifierPatternShort( "periodnum" ),
							new IdentifierPatternShort( "periodyear" )
						} );
					}
				case "SyncHist": {
						return new IdentifierPatternGuid( "SyncHistGuid" );
					}
				case "Tab": {
						return new IdentifierPatternGuid( "Tab" );
					}
				case "TabNote": {
						return new IdentifierPatternGuid( "TabNoteGuid" );
					}
				case "TabNoteTo": {
						return new IdentifierPatternMultipleColumn( new List<IIdentifierPattern> {
							new IdentifierPatternGuid( "TabNoteGuid" ),
							new IdentifierPatternGuid( "staffguid" )
						} );
					}
				// Unlisted tables return null here, including tables such as CFR, Firm or LFR that
				// have patterns in the other methods.
				default: {
						return null;
					}
			}
		}
		/// <summary>
		/// Method to create the ComparisonPattern
		/// </summary>
		/// <param name="tableName">Table Name for the grouping</param>
		/// <returns></returns>
		public virtual IComparisonPattern CreateComparisonPattern( string tableName ) {
			// Unlike the identifier switch, this one never returns null, because any unlisted name
			// falls to a plain lastchangeddate comparison.
			switch ( tableName ) {
				case "Binder": {
						return new ComparisonPatternMultipleColumn( new List<IComparisonPattern> {
							new ComparisonPatternNullableDate( "lastchangeddatedestcfr" ),
							new ComparisonPatternDate( "lastchangeddate" )
						} );
					}
				case "Binder:DCDR": {
						return new ComparisonPatternDate( "DCDRLastchangeddate" );
					}
				case "Binder:DestCfr": {
						return new ComparisonPatternNullableDate( "lastchangeddateDestCFR" );
					}
				// These four tables get ComparisonPatternNone instead of a date column.
				case "NoteTo":
				case "BinderHist":
				case "SyncHist":
				case "TabNoteTo": {
						return new ComparisonPatternNone();
					}
				case "CFR": {
						return new ComparisonPatternMultipleColumn( new List<IComparisonPattern> {
							new ComparisonPatternNullableDate( "MajorInfoLastchangeddate" ),
							new ComparisonPatternDate( "lastchangeddate" )
						} );
					}
				case "CFRServer:MainFlag": {
						return new ComparisonPatternNullableDate( "mainflaglastchangeddate" );
					}
				case "FirmAddress":
				case "FirmPhone":
				case "Firm": {
						// The firm tables are the only ones that pass the extra true argument; its
						// effect lies inside ComparisonPatternDate.
						return new ComparisonPatternDate( "lastchangeddate", true );
					}
				case "StaffInfoHistory": {
						return new ComparisonPatternNullableDate( "EndDate" );
					}
				default: {
						return new ComparisonPatternDate( "lastchangeddate" );
					}
			}
		}
		/// <summary>
		/// Method to create the PreservePattern
		/// </summary>
		/// <param name="tableName">Table Name for the pattern</param>
		/// <returns></returns>
		public virtual IPreservePattern CreatePreservePattern( string tableName ) {
			switch ( tableName ) {
				// Every Binder column here uses the update-only preserve pattern.
				case "Binder": {
						return new PreservePatternMultipleColumn( new List<IPreservePattern> {
							new PreservePatternGeneralOnUpdateOnly( "DCDPeriodStartDateTypeID" ),
							new PreservePatternGeneralOnUpdateOnly( "DCDPeriodDays" ),
							new PreservePatternGeneralOnUpdateOnly( "RetentionPeriodStartDateTypeID" ),
							new PreservePatternGeneralOnUpdateOnly( "RetentionPeriodYears" ),
							new PreservePatternGeneralOnUpdateOnly( "DateOfReport" ),
							new PreservePatternGeneralOnUpdateOnly( "ReportReleaseDate" ),
							new PreservePatternGeneralOnUpdateOnly( "DCD" ),
							new PreservePatternGeneralOnUpdateOnly( "DCDOverridden" ),
							new PreservePatternGeneralOnUpdateOnly( "RetentionPeriodEndDate" ),
							new PreservePatternGeneralOnUpdateOnly( "RetentionOverridden" ),
							new PreservePatternGeneralOnUpdateOnly( "DCDRLastchangeddate" )
						} );
					}
				// CFRServer preserves localflag through the general pattern with false, and
				// mainflag and its change date through the update-only pattern. CFRServer:MainFlag
				// keeps only the localflag part.
				case "CFRServer": {
						return new PreservePatternMultipleColumn( new List<IPreservePattern> {
							new PreservePatternGeneral( "localflag", false ),
							new PreservePatternGeneralOnUpdateOnly( "mainflag" ),
							new PreservePatternGeneralOnUpdateOnly( "mainflaglastchangeddate" )
						} );
					}
				case "CFRServer:MainFlag": {
						return new PreservePatternGeneral( "localflag", false );
					}
				// Both LFR flags use the general pattern with false.
				case "LFR": {
						return new PreservePatternMultipleColumn( new List<IPreservePattern> {
							new PreservePatternGeneral( "localflag", false ),
							new PreservePatternGeneral( "ShareLFRFlag", false )
						} );
					}
				// Unlisted tables get PreservePatternNone, so no columns are preserved.
				default: {
						return new PreservePatternNone();
					}
			}
		}
		/// <summary>
		/// Method to create the SubsetPattern
		/// </summary>
		/// <param name="tableName">Table Name for the grouping</param>
		/// <returns></returns>
		public virtual ISubsetPattern CreateSubsetPattern( string tableName ) {
			// The table name is ignored, so every table gets a new default SubsetPattern.
			return new SubsetPattern();
		}
		#endregion
	}
}
