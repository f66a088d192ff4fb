/*
 * Maps help topics to integer context numbers held as public const fields, grouped by subject,
 * with values that mostly rise by one in listing order. Because each member is const, its number
 * is copied into any calling assembly when that assembly is built, so changing a value here
 * reaches a caller only after the caller is rebuilt. The values are not unique, leave gaps and are
 * not all in order. A number therefore cannot be assumed to map back to exactly one name, or to
 * sit next to its neighbours in the list.
 */
namespace Galdalin.TrialBalance.Infrastructure
{
	/// <summary>
	/// Static, so it has no instances and no state; each member is read as HelpContext.Name, and as
	/// a compile-time constant it can serve as a switch case label or an attribute argument.
	/// </summary>
	static public class HelpContext
	{
		/// <summary>
		/// Numbering starts at 1 and no member uses 0, so a zero or default int matches none of
		/// these topics.
		/// </summary>
		public const int Overview_Main = 1;
		public const int Prerequisite_Knowledge = 2;
		public const int Related_Documentation = 3;
		public const int fensaTia_Software_on_the_Web = 4;
		/// <summary>
		/// Overview_Chapter_One (5) is followed by topics 6 to 13, and each Overview_ member below
		/// likewise heads the consecutive values up to the next one; for example Overview_Org_Tools
		/// at 14 heads 15 to 29.
		/// </summary>
		public const int Overview_Chapter_One = 5;
		public const int Overview_TB = 6;
		public const int Trial_Balance_Setup_Features = 7;
		public const int Flexible_Column_Setup = 8;
		public const int Account_Groupings = 9;
		public const int Journal_Entries = 10;
		public const int Reports = 11;
		public const int Sharing_Trial_Balance_Data_with_Other_Programs = 12;
		public const int Word_and_Excel_Workpapers = 13;
		public const int Overview_Org_Tools = 14;
		public const int File_Rooms = 15;
		public const int Client_Folders = 16;
		public const int Binders = 17;
		public const int Workpaper_Tabs = 18;
		public const int Workpapers = 19;
		public const int File_Room_Window = 20;
		public const int Binder_Window = 21;
		public const int Binder_Templates = 22;
		public const int Team_Member_Assignments = 23;
		public const int Roll_Forward_Capability = 24;
		public const int Reviewing_Workpapers = 25;
		public const int Sharing_and_Distributing_Workpapers = 26;
		public const int Sharing_Workpapers_new = 27;
		public const int Publish_Workpapers = 28;
		public const int Print_Document_Integrity = 29;
		/// <summary>
		/// Overview_admin (30) heads only 31 to 33 before Overview_Staff_Groups at 34 starts the
		/// next run, so these runs differ in length.
		/// </summary>
		public const int Overview_admin = 30;
		public const int Login_Process = 31;
		public const int Entering_Information_about_Your_Firm = 32;
		public const int Log_File = 33;
		public const int Overview_Staff_Groups = 34;
		public const int Default_Staff_Groups = 35;
		public const int Staff_Groups = 36;
		public const int Add_New_Staff_Group = 37;
		public const int Staff_Group_Rights = 38;
		public const int Deleting_Staff_Groups = 39;
		public const int Add_New_Staff = 40;
		/// <summary>
		/// Written without the underscore that the other Overview_ members use, so a search for the
		/// Overview_ prefix misses this member at 41.
		/// </summary>
		public const int OverviewCFR = 41;
		public const int Create_Central_File_Room = 42;
		public const int Delete_Central_File_Room = 43;
		public const int Update_Remote_Central_File_Rooms = 44;
		public const int Overview_Manage_Binders = 45;
		public const int Assigning_Team_Members = 46;
		public const int Archiving_Binders = 47;
		public const int Unarchiving_Binders = 48;
		public const int Adding_New_Clients = 49;
		public const int Deleting_Clients = 50;
		public const int Unfinalizing_Binders = 51;
		public const int Overview_fensaTia_Setup = 52;
		public const int File_Room_Window_Setup = 53;
		public const int System_Requirements = 54;
		public const int Requirements_for_Networks_and_Email = 55;
		public const int Starting_fensaTiaENGAGEMENT = 56;
		/// <summary>
		/// Shares 56 with the entry above, and the next entry, Login, takes 57, so the two names
		/// count as one number in the sequence; the same pairing repeats for 58, 61 and 62 below.
		/// C# rejects two case labels with the same constant value, so a switch over these numbers
		/// can hold only one case for each shared value.
		/// </summary>
		public const int Starting_oFensatiaENGAGEMENT = 56;
		public const int Login = 57;
		public const int Setting_fensaTiaENGAGEMENT_Options = 58;
		/// <summary>
		/// Shares 58 with the entry above, like the pair at 56.
		/// </summary>
		public const int Setting_oFensatiaENGAGEMENT_Options = 58;
		public const int Viewing_Staff_Properties = 59;
		public const int Changing_Default_Paths = 60;
		public const int Precautions_on_Using_fensaTia_Repair = 61;
		public const int Precautions_on_Using_oFensatia_Repair = 61;
		public const int Running_fensaTia_Repair = 62;
		/// <summary>
		/// Shares 62 with the entry above; Overview_File_Room_Setup then continues at 63.
		/// </summary>
		public const int Running_oFensatia_Repair = 62;
		public const int Overview_File_Room_Setup = 63;
		public const int Switching_Between_Panes = 64;
		public const int Refreshing_Windows = 65;
		public const int Sorting_File_Room_Contents = 66;
		/// <summary>
		/// Distinct from Entering_Information_about_Your_Firm (32): the names differ in this suffix
		/// and in the case of one letter, and C# identifiers are case-sensitive, so a caller must
		/// spell the one it wants exactly.
		/// </summary>
		public const int Entering_Information_About_Your_Firm_File_Room = 67;
		public const int Naming_Requirements = 68;
		public const int Overview_Client_Folder = 69;
		public const int Entering_Client_Information = 70;
		public const int Entering_Contacts_for_the_Client = 71;
		public const int Viewing_Contacts = 72;
		public const int Entering_Dates = 73;
		public const int Moving_to_a_Date_in_the_Calendar = 74;
		public const int Inserting_the_Date_from_the_Calendar = 75;
		public const int Creating_a_New_Client_Folder_by_Copying = 76;
		public const int Changing_and_Viewing_Client_Properties = 77;
		/// <summary>
		/// Deleting_Clients_Add_Edit (78) and Deleting_Clients (50) are separate numbers; the
		/// suffix decides which topic a caller opens.
		/// </summary>
		public const int Deleting_Clients_Add_Edit = 78;
		public const int Overview_Creating_Binders = 79;
		public const int Creating_a_Binder_from_a_Blank_Binder = 80;
		public const int Creating_a_Binder_from_a_Template = 81;
		public const int Creating_a_Binder_from_an_Existing_Binder = 82;
		public const int Starting_a_New_Binder = 83;
		public const int Creating_Binders_from_a_Blank_Binder_or_Binder_Template = 84;
		public const int Creating_Binders_from_Existing_Binders = 85;
		public const int Defining_Binder_Properties = 86;
		public const int Saving_Binders_as_Templates = 87;
		public const int Changing_Binder_Properties = 88;
		public const int Deleting_Binders = 89;
		public const int Viewing_Binders_for_a_Client = 90;
		public const int Viewing_the_Contents_of_a_Binder = 91;
		public const int Binder_View = 92;
		public const int Notes_Summary_View = 93;
		public const int Sign_Off_Summary_View = 94;
		public const int Current_Editor_View = 95;
		public const int Notes_Window = 96;
		public const int Opening_Workpapers_Inside_Outside = 97;
		public const int Refreshing_the_Binder_Window = 98;
		public const int Using_the_Paste_TB_Import_Option_to_Import_an_Excel_file = 99;
		/// <summary>
		/// Holds 99, the same value as the entry above, and Finding_Clients_and_Binders then
		/// continues at 100, so a value of 99 alone cannot tell which of the two names a caller
		/// used.
		/// </summary>
		public const int Opening_Multiple_Binders = 99;
		public const int Finding_Clients_and_Binders = 100;
		public const int Performing_a_Search = 101;
		public const int Using_the_Results_of_a_Search = 102;
		public const int Accessing_Trial_Balance_Functions = 103;
		public const int Adding_Workpaper_Tabs = 104;
		public const int Changing_and_Viewing_Workpaper_Tab_Properties = 105;
		public const int Copying_Tabs_between_Binders = 106;
		public const int Deleting_and_Recovering_Workpaper_Tabs = 107;
		public const int Central_File_Room = 108;
		public const int Initial_Synchronize_to_the_Central_File_Room = 109;
		public const int Subsequent_Synchronizing_to_the_Central_File_Room = 110;
		public const int Initial_Synchronizing_to_a_Team_Member = 111;
		public const int Subsequent_Synchronizing_to_Team_Member_s_Local_File_Room = 112;
		public const int Creating_a_Binder_Package = 113;
		public const int Receiving_a_Binder_Package = 114;
		public const int In_the_Office = 115;
		public const int In_the_Field = 116;
		public const int Finalizing_Binders = 117;
		public const int Effects_of_Rolling_Forward_on_a_Binder = 118;
		public const int Procedures_for_Rolling_Forward_a_Binder = 119;
		public const int Views = 120;
		/// <summary>
		/// Account_Groupings (9), Account_Groupings_TB (121) and Account_Groupings_AG (164) are
		/// three separate numbers, told apart only by the suffix.
		/// </summary>
		public const int Account_Groupings_TB = 121;

		public const int Showing_Debits_and_Credits = 122;
		public const int Showing_Journal_Entries = 123;

		public const int Workpaper_Reference = 124;
		public const int Editing_the_Trial_Balance = 125;
		public const int Sources_for_Trial_Balances = 126;

		public const int Creating_a_Trial_Balance = 127;

		public const int Opening_the_Trial_Balance_in_the_Viewing_Pane = 128;
		public const int Openeing_the_Trial_Balance_in_a_Separate_Excel_Window = 129;

		public const int Automatically_Opening_the_Trial_Balance = 130;
		public const int Closing_the_Trial_Balance_in_Excel = 131;

		public const int Closing_the_Trial_Balance_in_fensaTiaENGAGEMENT = 132;
		public const int Refreshing_the_Trial_Balance = 133;

		public const int Functions_Unavailable_in_Trial_Balances_if_you_are_not_the_Current_Editor = 134;

		public const int Saving_a_Trial_Balance_as_a_Template = 135;
		public const int Deleting_a_Trial_Balance = 136;
		public const int Recovering_Deleted_Trial_Balances = 137;
		public const int Permanently_Deleting_Trial_Balances = 138;
		public const int Trial_Balance_Properties = 139;

		public const int Trial_Balance_Column_Setup = 140;

		public const int Selecting_Columns_to_Appear_in_the_Trial_Balance = 141;
		public const int Types_of_Columns = 142;
		public const int Selecting_Columns_to_Appear = 143;
		public const int Removing_Columns = 144;

		public const int Converting_Trial_Balance_Data_from_GoSystem_Audit = 145;
		public const int Preparing_the_GoSystem_Audit_Client = 146;
		public const int Preparing_the_fensaTiaENGAGEMENT_Client_Binder_and_Trial_Balance = 147;
		public const int Using_the_Conversion_Wizard_to_Transfer_Data = 148;

		/// <summary>
		/// Each import route here has a lead topic followed by its steps: 145 heads 146 to 148,
		/// this member at 149 heads 150 to 152, and 153 heads 154 to 157 plus 159.
		/// </summary>
		public const int Converting_Trial_Balance_Data_from_ATB = 149;
		public const int Preparing_the_ATB_Client = 150;
		public const int Preparing_the_fensaTiaENGAGEMENT_Client_Binder_and_Trial_Balance_ATB = 151;
		public const int Using_the_Conversion_Wizard_to_Transfer_Data_ATB = 152;

		public const int Importing_Trial_Balance_Data_from_an_Excel_or_ASCII_file = 153;
		public const int Preparing_Accounting_System_Information = 154;
		public const int Preparing_the_Exported_Trial_Balance = 155;
		public const int Preparing_the_fensaTiaENGAGEMENT_Client_Binder_and_Trial_Balance_EXCEL = 156;
		public const int Using_the_Conversion_Wizard_to_Import_an_Excel_File = 157;

		/// <summary>
		/// No member has 158, so the value after 157 is 159.
		/// </summary>
		public const int Using_the_Conversion_Wizard_to_import_an_ASCII_file = 159;

		public const int Adding_Accounts = 160;
		public const int The_TB_Edit_Mode = 161;
		public const int Chart_of_Accounts_Window = 162;
		public const int Deleting_Accounts = 163;

		public const int Account_Groupings_AG = 164;
		public const int Opening_the_Account_Groupings_Window = 165;

		public const int Creating_Editing_and_Deleting_Grouping_Lists = 166;
		public const int Creating_and_Editing_Groups_and_Subgroups = 167;
		public const int Creating_New_Groups_and_Subgroups = 168;
		public const int Renaming_and_Deleting_Groups_and_Subgroups = 169;
		public const int Placing_Accounts_in_Account_Groups_and_Subgroups = 170;

		public const int Total_Balance_Amount_for_Selected_Accounts = 171;

		public const int Journal_Entries_Detail = 172;
		/// <summary>
		/// Shares 172 with Journal_Entries_Detail; the next topic, Journal_Entries_Types, takes
		/// 173.
		/// </summary>
		public const int Posting_Journal_Entries = 172;

		public const int Journal_Entries_Types = 173;

		public const int Resolving_Synchronization_Conflicts = 174;
		public const int Using_the_Journal_Entry_Summary_Window = 175;

		public const int Editing_and_Viewing_Journal_Entries = 176;
		public const int Creating_New_Journal_Entries_from_the_Journal_Entry_Summary_Window = 177;
		public const int Deleting_Journal_Entries = 178;
		public const int Changing_Journal_Entry_Types_from_the_Journal_Entry_Summary_Window = 179;
		public const int Reviewing_Journal_Entries = 180;

		public const int Creating_Trial_Balance_Reports = 181;

		public const int Types_of_Reports = 182;
		public const int Sample_Settings_for_TB_Reports = 183;
		public const int Creating_New_Reports = 184;
		public const int Formatting_Reports = 185;
		public const int Classifying_Reports = 186;
		public const int Using_fensaTiaENGAGEMENT_Reports = 187;
		public const int Consolidating_Trial_Balances = 188;
		public const int Creating_the_Consolidated_Trial_Balance = 189;
		public const int Setting_Up_Consolidated_Trial_Balance_Columns = 190;
		/// <summary>
		/// A separate number from Consolidating_Trial_Balances (188); the _2 suffix gives a second
		/// topic at 191.
		/// </summary>
		public const int Consolidating_Trial_Balances_2 = 191;
		public const int Entering_Transactions = 192;
		public const int Creating_a_Write_Up_Trial_Balance = 193;
		public const int Setting_Up_Write_Up_Trial_Balance_Columns = 194;
		public const int Using_Write_Up_Journals_ = 195;
		public const int Creating_Write_Up_Reports = 196;
		public const int Creating_Client_Journal_Entries = 197;
		public const int Exporting_the_Trial_Balance = 198;

		public const int Adding_a_New_Workpaper_from_a_Template = 199;
		public const int Adding_a_New_Workpaper_from_an_Existing_File = 200;
		public const int Changing_Workpaper_Properties = 201;
		public const int Opening_Workpapers = 202;
		public const int Opening_a_Workpaper_within_fensaTiaENGAGEMENT = 203;
		public const int Opening_a_Workpaper_in_its_Original_Application = 204;
		public const int Closing_Workpapers_in_Excel_and_Word = 205;
		public const int Closing_Workpapers_in_fensaTiaENGAGEMENT = 206;
		public const int Refreshing_Reports = 207;
		public const int Copying_and_Moving_Workpapers = 208;
		public const int Saving_a_Workpaper_as_a_Template = 209;
		public const int Printing = 210;
		public const int Deleting_Workpapers = 211;
		public const int Recovering_Deleted_Workpapers = 212;
		public const int Permanently_Deleting_Workpapers = 213;
		public const int Performing_a_Search_Workpaper = 214;
		public const int Narrowing_a_Search = 215;

		/// <summary>
		/// From here the values stop running consecutively: 215 above is followed by 219, 221, 222
		/// and 223, and the later jumps grow, so numbers in between, such as 216 to 218 or 220,
		/// belong to no member.
		/// </summary>
		public const int Paste_Trial_Balance_Amounts_Word = 219;
		public const int Insert_TB_Link = 221;
		public const int Open_Workpaper_Reference = 222;

		public const int Workpaper_Reference_Links = 223;
		public const int TickmarkDefinition = 235;
		public const int Replace_TB_Link_Names = 239;

		/// <summary>
		/// Import_Conv_Wiz_ members are spread over several ranges (264 here, 354 to 365, 552 and
		/// 553, and 665 and 666), so no single range check finds them all.
		/// </summary>
		public const int Import_Conv_Wiz_Summary = 264;
		public const int Creating_Consolidated_Reports = 265;

		public const int Creating_TB_Report_Dialog = 267;
		public const int Creating_JE_Report = 268;

		public const int TB_Link_Drill_Down = 269;

		/// <summary>
		/// Replace_TB_Link_Names_Word (275) and Replace_TB_Link_Names (239) are separate numbers;
		/// the _Word suffix selects the other topic.
		/// </summary>
		public const int Replace_TB_Link_Names_Word = 275;
		public const int Quickview = 284;

		public const int Converting_Trial_Balance_Data_from_ProSystem_fx_Audit = 295;

		/// <summary>
		/// Values from here go 310, 311, 320 and then 353, so related report topics are not
		/// adjacent in value.
		/// </summary>
		public const int Consolidated_TB_Report_Properties = 310;
		public const int Journal_Entry_Summary_Window = 311;
		public const int Trial_Balance_Report_Properties = 320;
		public const int Group_SubGroup_Classification = 353;
		public const int Import_Conv_Wiz_ASCII1 = 354;
		public const int Import_Conv_Wiz_ASCII2 = 355;
		public const int Admin_Views_Utility = 356;
		public const int Create_Custom_Admin_Views = 357;
		public const int Import_Conv_Wiz_ATB3 = 358;
		public const int Import_Conv_Wiz_GoSystem = 359;
		public const int Import_Conv_Wiz_GoSystem2 = 360;

		public const int Import_Conv_Wiz_GoSystem3 = 361;
		public const int Import_Conv_Wiz_GaldalinTB = 362;
		public const int Import_Conv_Wiz_Screen_One = 363;

		/// <summary>
		/// No member has 364, so the wizard entries run 363 and then 365.
		/// </summary>
		public const int Import_Conv_Wiz_Import_Write_Up = 365;
		/// <summary>
		/// Dialog topics start a separate block at 500 and run 500 to 505 for the group, subgroup,
		/// classification and report property dialogs.
		/// </summary>
		public const int Edit_Group_Dialog = 500;
		public const int Edit_Subgroup_Dialog = 501;
		public const int Add_Group_Dialog = 502;
		public const int Add_Subgroup_Dialog = 503;
		public const int Classifications_Dialog = 504;
		public const int TB_Report_Properties_Dialog = 505;
		public const int Import_fromTB_HLP = 550;
		public const int Import_Conv_Wiz_SyvoFen2 = 552;
		public const int Import_Conv_Wiz_SyvoFen3 = 553;

		public const int TB_Report_SelectJE_Dialog = 640;
		public const int Import_Conv_Wiz_CSA = 665;
		public const int Import_Conv_Wiz_CSA_AccountGroups = 666;
		/// <summary>
		/// Listed after 666 yet holding 330, so declaration order is not value order here; no other
		/// member in this class uses 330.
		/// </summary>
		public const int Quiklink_Updates_Status = 330;
		/// <summary>
		/// At 673, this is the largest value in the class.
		/// </summary>
		public const int Manage_Tax_Group = 673;

	}

}
