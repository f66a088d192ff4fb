/*
 * Contract holding writeup option settings for date, reference and account plus a specific date.
 * It has Populate and Save methods and a check of a date against the date range.
 */
using System;
using Galdalin.TrialBalance.BL.Enums;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
	public interface IWriteupOptionsModel
	{
		DateTime SpecificDate { get; set; }
		WriteupOptionsSettings.Date DateSetting { get; set; }
		WriteupOptionsSettings.Reference ReferenceSetting { get; set; }
		WriteupOptionsSettings.Account AccountSetting { get; set; }
		void Populate();
		bool ValidateAgainstDateRange(DateTime date);
		void Save();
	}
}
