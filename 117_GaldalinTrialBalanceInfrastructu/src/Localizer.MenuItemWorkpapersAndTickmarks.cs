/*
 * Maps named static properties of the nested MenuItem class onto numbered MenuCaption members, one
 * member per property, numbered from MenuCaption50 to MenuCaption78 in declaration order. Code
 * outside MenuItem can only read a caption, while assigning one is limited to code inside
 * MenuItem, including its other partial parts. No property transforms, validates or caches its
 * value, so the pairing of each name with a number is the only logic here.
 */
using System.Diagnostics;

namespace Galdalin.TrialBalance.Infrastructure
{
	public partial class Localizer : ILocalizer
	{
		public static partial class MenuItem
		{
			/// <summary>
			/// Every property in this class has the same shape: the getter returns the stored
			/// MenuCaption value unchanged and the setter is private. Renaming a property therefore
			/// keeps its text, while changing its number points it at a different caption.
			/// </summary>
			public static string ReplaceTbLinkName
			{
				// With the debugger's Just My Code option on, these accessors are treated as
				// non-user code and stepped over rather than into; the attribute does not change
				// runtime behavior.
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption50 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption50;
				}
			}

			/// <summary>
			/// HeaderFooter and ExcelHeaderFooter read MenuCaption51 and MenuCaption75, two
			/// separate members, so assigning one leaves the other unchanged.
			/// </summary>
			public static string HeaderFooter
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption51 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption51;
				}
			}

			/// <summary>
			/// Properties is an ordinary static string on MenuItem that reads MenuCaption52.
			/// </summary>
			public static string Properties
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption52 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption52;
				}
			}

			public static string ChartOfAccounts
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption53 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption53;
				}
			}

			public static string FreezeWorkpaper
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption54 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption54;
				}
			}

			/// <summary>
			/// FreezeWorkpaper and UnFreezeWorkpaper read neighboring members 54 and 55, so the two
			/// captions are stored and changed independently.
			/// </summary>
			public static string UnFreezeWorkpaper
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption55 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption55;
				}
			}

			public static string CreateWorkpaperNote
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption56 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption56;
				}
			}

			public static string TbEditMode
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption57 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption57;
				}
			}

			public static string ImportConversionWizard
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption58 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption58;
				}
			}

			public static string ImportExcelQuickBooksData
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption59 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption59;
				}
			}

			public static string ImportTb
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption60 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption60;
				}
			}

			public static string CheckSourceTb
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption61 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption61;
				}
			}

			public static string ConsolidateTb
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption62 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption62;
				}
			}

			/// <summary>
			/// Numbers follow declaration order with no gaps: FundsSetup is the fourteenth
			/// property, so it reads MenuCaption50 + 13 = MenuCaption63.
			/// </summary>
			public static string FundsSetup
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption63 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption63;
				}
			}

			public static string CreateConsolidateReport
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption64 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption64;
				}
			}

			public static string QuickView
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption65 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption65;
				}
			}

			/// <summary>
			/// Name and Date are plain static properties of MenuItem and read MenuCaption66 and
			/// MenuCaption67.
			/// </summary>
			public static string Name
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption66 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption66;
				}
			}

			public static string Date
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption67 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption67;
				}
			}

			/// <summary>
			/// The four tickmark properties read the consecutive members MenuCaption68 to
			/// MenuCaption71.
			/// </summary>
			public static string Tickmark
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption68 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption68;
				}
			}

			public static string TickmarkDefinition
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption69 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption69;
				}
			}

			public static string TickmarkToolbar
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption70 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption70;
				}
			}

			public static string TickmarkToolbarName
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption71 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption71;
				}
			}

			/// <summary>
			/// The three properties beginning here read the consecutive members MenuCaption72, 73
			/// and 74, each with its own caption.
			/// </summary>
			public static string WorkpaperReference
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption72 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption72;
				}
			}

			public static string OpenWorkpaperReference
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption73 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption73;
				}
			}

			public static string InsertWorkpaperReference
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption74 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption74;
				}
			}

			public static string ExcelHeaderFooter
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption75 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption75;
				}
			}

			/// <summary>
			/// Both quick-link properties read MenuCaption76 and MenuCaption77, which have their
			/// own members and are separate from the other captions.
			/// </summary>
			public static string QuickLinkJumpToTaxByGroup
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption76 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption76;
				}
			}

			public static string QuickLinkActivateUpdates
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption77 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption77;
				}
			}

			/// <summary>
			/// Classifications reads MenuCaption78, the highest number used here, so the 29
			/// properties cover MenuCaption50 to MenuCaption78 exactly once each.
			/// </summary>
			public static string Classifications
			{
				[DebuggerNonUserCode]
				private set
				{
					MenuCaption78 = value;
				}
				[DebuggerNonUserCode]
				get
				{
					return MenuCaption78;
				}
			}
		}
	}
}
