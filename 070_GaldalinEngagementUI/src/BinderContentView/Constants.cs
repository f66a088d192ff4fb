/*
 * Groups string and integer constants for the binder content view: column names, numeric image
 * positions and image file-name keys. The three nested static classes are independent of each
 * other, and nothing ties an ImageIndexes number to an ImageKeyIndexes string except matching
 * member names.
 */
namespace Galdalin.Engagement.UI.BinderContentView
{
	public static class Constants
	{
		/// <summary>
		/// Column keys. Most values equal the member name, but several do not: Reviewed2 holds the
		/// text 2nd Reviewer and ModifiedDate holds Modified Date. The column string therefore
		/// cannot be derived from the member name.
		/// </summary>
		public static class ColumnNames
		{
			public const string Name = "Name";
			public const string Index = "Index";
			public const string Locked = "Locked";
			public const string Frozen = "Frozen";
			public const string Notes = "Notes";
			public const string NoteType = "NoteType";
			public const string NoteEntries = "NoteEntries";
			public const string Modified = "Modified";
			public const string Diagnostic = "Diagnostic";
			public const string Prepared = "Prepared";
			public const string Reviewed = "Reviewed";
			public const string Reviewed2 = "2nd Reviewer";
			public const string Reviewed3 = "3rd Reviewer";
			public const string Reviewed4 = "4th Reviewer";
			public const string ModifiedDate = "Modified Date";
			public const string CurrentEditor = "Current Editor";
			public const string Assignedto = "Assigned To";
			/// <summary>
			/// The member name and the value differ here: the column string is IconType.
			/// </summary>
			public const string FileExtention = "IconType";
			public const string Sequence = "Sequence";
		}

		/// <summary>
		/// Image positions numbered consecutively from 0 to 44, with no gaps or repeats. Inserting
		/// an entry in the middle would mean renumbering every entry after it.
		/// </summary>
		public static class ImageIndexes
		{
			public const int UnknownFileType = 0;
			public const int AssignedTo = 1;
			public const int CurrentEditor = 2;
			public const int Frozen = 3;
			public const int Locked = 4;
			public const int Modified = 5;
			public const int Notes = 6;
			public const int Prepared = 7;
			public const int Reviewed = 8;
			public const int Reviewed2 = 9;
			public const int Reviewed3 = 10;
			public const int Reviewed4 = 11;
			public const int Tab = 12;
			public const int Calendar = 13;
			public const int Placeholder = 14;
			public const int Manual = 15;
			public const int Trialbalance = 16;
			public const int Consolidated = 17;
			public const int Fund = 18;
			public const int Writeup = 19;
			public const int KnowledgeCoachDoc = 20;
			public const int KnowledgeCoachXls = 21;
			public const int NoteReply = 22;
			public const int NoteOpen = 23;
			public const int NoteTeam = 24;
			public const int NoteNextPeriod = 25;
			public const int JeReport = 26;
			public const int TbReport = 27;
			public const int ConsolidatedReport = 28;
			public const int WriteUpReport = 29;
			public const int Zip = 30;
			public const int UnfiledWorkpaper = 31;
			public const int Other = 32;
			public const int Word = 33;
			public const int Excel = 34;
			public const int Powerpoint = 35;
			public const int Word97 = 36;
			public const int Excel97 = 37;
			public const int Powerpoint97 = 38;
			public const int Pdf = 39;
			public const int Csv = 40;
			public const int Txt = 41;
			public const int Jpg = 42;
			public const int Bmp = 43;
			public const int Png = 44;
		}

		/// <summary>
		/// File-name keys for ten icons, each sharing its member name with an ImageIndexes entry;
		/// the other icons have no key string here.
		/// </summary>
		public static class ImageKeyIndexes
		{
			public const string Reviewed2 = "2ndReviewed.png";
			public const string AssignedTo = "assignedto.png";
			public const string CurrentEditor = "curenteditor.png";
			public const string Frozen = "Frozen.png";
			public const string Locked = "locked.png";
			public const string Modified = "modified.png";
			public const string Notes = "notes.png";
			public const string Prepared = "preapred.png";
			public const string Reviewed = "reviewed.png";
			public const string Tab = "tab.png";
		}
	}
}
