/*
 * Static helpers for the trial balance code. They map account, class and ratio enums to short
 * codes, cut and escape strings, convert between text, numbers and T/F flags, and pull GUIDs out
 * of file paths. The rest drives Win32 windows through user32: finding windows by class, caption
 * or process title, making them topmost, forcing them to the foreground and closing them. Delay
 * and CallDoEvents pump the message loop. FindWindowLike and FindWindowLikeWithSpecialConditions
 * call themselves recursively down the window tree, and no static state is shared between the
 * methods.
 */
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure.Enums;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using UpgradeHelpers.VB6.DB.ADO;
using UpgradeHelpers.WinAPI.PInvoke.SafeNative;
using UpgradeHelpers.WinAPI.PInvoke.SafeNative.Invoke;

namespace Galdalin.TrialBalance.Infrastructure
{
	public static class GlobalFunctions
	{
        /// <summary>
        /// Win32 insert-after values for SetWindowPos: -1 puts the window above all non-topmost
        /// windows, -2 places it back behind them.
        /// </summary>
        private const int HWND_TOPMOST = -1;
        private const int HWND_NOTOPMOST = -2;

        [System.Diagnostics.DebuggerNonUserCode]
        public static bool IsFensatiaRunning()
		{
			// Returns true only when FindWindow returns a positive handle for a top-level window
			// of this exact class name; the window title is not checked.
			bool result = false;
			string lpClassName = "fensaTia!Client20";

			var returnCode = user32.FindWindow(ref lpClassName, null);
			if (returnCode > 0 )
			{
				result = true;
			}

			return result;
		}

		public static string GetAccountTypeAbbrev(AccountType eAccountType)
		{
            // Any enum value not listed here, including undefined numeric casts, yields an empty
            // string rather than throwing.
            string result = eAccountType switch
            {
                AccountType.Assets => "A",
                AccountType.Liabilities => "L",
                AccountType.Equity => "E",
                AccountType.Revenue => "R",
                AccountType.Expenses => "X",
                _ => string.Empty,
            };
            return result;
        }

		public static string GetAccountClassAbbrev(AccountClass eAccountClass)
		{
            // Codes differ from GetAccountTypeAbbrev's codes even where names overlap; Equity maps
            // to "EQ" here but "E" there.
            string result = eAccountClass switch
            {
                AccountClass.CurrentAsset => "CA",
                AccountClass.NonCurrentAsset => "NA",
                AccountClass.CurrentLiability => "CL",
                AccountClass.NonCurrentLiability => "NL",
                AccountClass.Equity => "EQ",
                AccountClass.Revenue => "REV",
                AccountClass.CostOfSale => "COS",
                AccountClass.OperationExpense => "OPX",
                AccountClass.OtherIncome => "OI",
                AccountClass.OtherExpense => "OE",
                AccountClass.MemoAccount => "MEM",
                _ => string.Empty,
            };
            return result;
        }

		public static string GetRatioClassAbbrev(RatioClass eRatioClass)
		{
            // "OE" here means OtherShareholdersEquity, while GetAccountClassAbbrev uses "OE" for
            // OtherExpense, so these codes are only unique within one enum.
            string result = eRatioClass switch
            {
                RatioClass.AccountReceivables => "AR",
                RatioClass.Inventory => "INV",
                RatioClass.OtherCurrentAssets => "OCA",
                RatioClass.AccumulatedDepreciation => "AD",
                RatioClass.GrossFixedAssets => "FA",
                RatioClass.OtherNonCurrentAssets => "ONA",
                RatioClass.AccountsPayable => "AP",
                RatioClass.OtherCurrentLiabilities => "OCL",
                RatioClass.LongTermDebt => "LTD",
                RatioClass.OtherNonCurrentLiabilities => "ONL",
                RatioClass.OtherShareholdersEquity => "OE",
                RatioClass.RetainedEarnings => "RE",
                RatioClass.CreditSales => "CS",
                RatioClass.OtherSales => "OS",
                RatioClass.ReturnsAndAllowances => "RET",
                RatioClass.CosDepreciation => "DES",
                RatioClass.OtherCostOfSales => "OCS",
                RatioClass.DepreciationExpense => "DEE",
                RatioClass.OtherOperatingExpenses => "OOE",
                RatioClass.InterestIncome => "INI",
                RatioClass.OtherIncome => "OTI",
                RatioClass.InterestExpense => "INE",
                RatioClass.OtherExpense => "OTE",
                RatioClass.TaxExpense => "TAX",
                RatioClass.MemoAccounts => "MA",
                _ => string.Empty,
            };
            return result;
        }

		public static bool IsFensatiaXLA(string filename)
		{
            // Only the bare file name matches, case-insensitively; a value that includes a folder
            // path returns false.
            return string.Equals(filename, "fensatia.xla", StringComparison.OrdinalIgnoreCase);
        }

		public static bool IsFensatiaDOT(string filename)
		{
            return string.Equals(filename, "fensatia.dot", StringComparison.OrdinalIgnoreCase);
        }

		public static int SetTopMostWindow(int hwnd, bool topmost)
		{
            try
            {
                var result = 0;
                if (topmost)
                {
                    // Flags 3 combine SWP_NOSIZE and SWP_NOMOVE, so only the z-order changes.
                    result = user32.SetWindowPos(hwnd, HWND_TOPMOST, 0, 0, 0, 0, 3);
                }
                else
                {
                    // The SetWindowPos result is not stored on this branch, so clearing topmost
                    // always returns 0.
                    user32.SetWindowPos(hwnd, HWND_NOTOPMOST, 0, 0, 0, 0, 3);
                }

                return result;
            }
            catch (Exception)
            {
                return default(int);
            }
        }

		public static string Find_Before(string my_str, string finding_str)
		{
            return FindBefore(my_str, finding_str);
        }

		public static string FindBefore(string strText, string strFinding)
		{
			string FindBefore = string.Empty;

            try
            {
                // A null or empty text yields an empty string. When strFinding is not found, the
                // whole text is returned; for example FindBefore("abc=1", "=") gives "abc", and
                // FindBefore("abc", "=") gives "abc".
                if (!string.IsNullOrEmpty(strText))
                {
                    // IndexOf(string) compares using the current culture. An empty strFinding
                    // matches at 0, which gives an empty result.
                    var position = strText.IndexOf(strFinding);
                    var result = position >= 0 ? strText.Substring(0, position) : strText;
                    FindBefore = result;
                }
            }
            catch { }
            return FindBefore;
        }


        public static int CLng(string input)
		{
            // Goes through CInt, so the result stays within the Int32 range.
            return CInt(input);

        }

		public static int CInt(string input)
		{
			try
			{
                return Galdalin.CommonLibrary.GaldalinConvert.ToInt32(input);
			}
			catch (Exception)
			{
                // The input is traced before rethrowing. Because a bare throw is used, the caller
                // sees the original exception and stack.
                GaldalinTrace.WriteFunctionCall(input);
                throw;
			}
		}

		public static string GetBinderGuidFromPath(string path)
		{
            string result;
			try
			{
				string guid = string.Empty;
				if (!string.IsNullOrEmpty(path))
				{
					// The GUID is taken as the name of the folder that directly holds the file.
					// For "C:\x\ABC\f", pos is 9 and parentfolder is 4, so Substring(5, 3) gives
					// "ABC".
					var pos = path.LastIndexOf("\\") + 1;
					var parentfolder = 0;
					if (pos > 0)
					{
						// With only one backslash, such as "a\f", parentfolder stays -1 and the
						// first segment "a" is taken.
						parentfolder = path.Substring(0, pos - 1).LastIndexOf("\\");
					}

					if (pos > 0)
					{
						guid = path.Substring(parentfolder + 1, pos - parentfolder - 2);
					}

				}

				// Only the length is checked against con_GUIDLEN, not the format. A path with no
				// backslash leaves guid empty, which also fails here.
				if (!IsLengthOfGuid(guid))
				{
					guid = string.Empty;
				}

				result = guid;
				return result;
			}
			catch (Exception e)
			{
				Debug.WriteLine(e);
			}

            return string.Empty;
        }

		public static bool ForceForegroundWindow(string caption)
		{
            // The caption must match a top-level window title exactly. If none is found, handle 0
            // is passed on.
            return ForceForegroundWindow(user32.FindWindowA(0, ref caption));
        }

        /// <summary>
        ///  Brings a window to the foreground.
        /// By default Windows does not allow a process to
        /// take the foreground, so the input of the foreground
        /// thread is attached while the window is activated.
        /// Method Usage:: 
        ///  GlobalFunctions.ForceForegroundWindow(hWnd)
        ///  o	hWnd: Handle for the window you want to focus on  
        /// </summary>
        public static bool ForceForegroundWindow(int hWnd)
        {
            using (new FunctionTimer(5, hWnd.ToString()))
            {
                if (hWnd == user32.GetForegroundWindow())
                {
                    return true;
                }

                int foreThread = 0;
                // GetWindowThreadProcessId returns the thread id. The ref arguments receive
                // process ids that are not used afterwards.
                int curThreadId = user32.GetWindowThreadProcessId(user32.GetForegroundWindow(), ref foreThread);
                int backThread = 0;
                int toThreadId = user32.GetWindowThreadProcessId(hWnd, ref backThread);
                int success;
                if (curThreadId != toThreadId)
                {
                    // Joining the foreground thread's input to the target's lets
                    // SetForegroundWindow succeed from a background process. The -1 argument
                    // attaches and the later 0 detaches, so SetForegroundWindow must stay between
                    // the two calls.
                    user32.AttachThreadInput(curThreadId, toThreadId, -1);
                    success = user32.SetForegroundWindow(hWnd);
                    user32.AttachThreadInput(curThreadId, toThreadId, 0);
                }
                else
                {
                    success = user32.SetForegroundWindow(hWnd);
                }

                // A minimized window is restored; otherwise it is just shown. This runs whether or
                // not SetForegroundWindow succeeded.
                user32.ShowWindow(hWnd, (int)(user32.IsIconic(hWnd) != 0 ? ShowWindowCommands.SW_RESTORE : ShowWindowCommands.SW_SHOW));

                return success != 0;
            }
        }

        public static void Delay(DateTime duration)
		{
            using (new FunctionTimer(duration.ToString()))
            {
                // The OLE Automation date number of duration is used as a count of seconds. While
                // waiting, the loop keeps calling CallDoEvents, so queued UI messages, including
                // re-entrant ones, are processed.
                DateTime delay = DateTime.Now.AddSeconds(duration.ToOADate());
                while (DateTime.Now < delay)
                {
                    CallDoEvents();
                }
            }
		}

		//established the return type to int because some API calls return 0 as a valid value 
		public static int FindWindowLikeWithSpecialConditions(int hwndParent, ref string caption)
		{
			int result = default(int);
			try
			{

				int tempHwnd = 0 ;
				string sTemp = String.Empty;
				// counter is a local, so it is 1 on every call, and a zero parent is replaced by
				// the desktop window at each level.
				int counter = 0;

				counter++;

				if (counter == 1)
				{
					if (hwndParent == 0)
					{
						hwndParent = user32.GetDesktopWindow();
					}
				}

				// GetWindow with 5 (GW_CHILD) gets the first child. The loop then walks siblings
				// with 2 (GW_HWNDNEXT), searching depth-first.
				int hWnd = user32.GetWindow(hwndParent, 5);
				while (hWnd != 0)
				{
					// A match found among the descendants is returned before the window itself
					// is tested.
					int foundHwnd = FindWindowLikeWithSpecialConditions(hWnd, ref caption);
					if (foundHwnd != 0)
					{
						tempHwnd = foundHwnd;
						break;
					}
                    // Text and class name are read into 255-character space-filled buffers and
                    // then cut to the returned length. Longer values are truncated.
                    sTemp = new string(' ', 255);
					int nLen = user32.GetWindowText(hWnd, ref sTemp, 255);
					sTemp = Strings.Left(sTemp, nLen);
					string ClasseNomeSTR = new string(' ', 255);
					nLen = user32.GetClassName(hWnd, ref ClasseNomeSTR, 255);
					ClasseNomeSTR = Strings.Left(ClasseNomeSTR, nLen);

					if (sTemp.Length > 0)
					{
						// The caption test is a case-sensitive substring match, unlike
						// FindWindowLike, which compares upper-cased text.
						if (sTemp.IndexOf(caption) >= 0)
						{
                            // Windows whose text contains the caption but whose class is
                            // OfficeTooltip are skipped; among the rest, only classes containing
                            // "FormDC" or "fensaTia" are accepted.
                            if (ClasseNomeSTR != "OfficeTooltip")
							{
								//caption of the window Founded, and class's window is different from OfficeTooltip
								if (ClasseNomeSTR.IndexOf("FormDC") >= 0)
								{
									//Window is VB6 window
									tempHwnd = hWnd;
									break;
								}
								else if (ClasseNomeSTR.IndexOf("fensaTia") >= 0)
								{
                                    //Window VB6+
                                    tempHwnd = hWnd;
									break;
								}
							}
						}
					}

					hWnd = user32.GetWindow(hWnd, 2);
				}

				// Decrease the recursivity counter
				counter--;
				result = tempHwnd;
				return result;
			}
			catch (Exception e)
			{
				// Any exception during the walk yields 0, the same value as "not found".
				Debug.WriteLine(e);
                return default(int);
			}
		}

		public static string FindAfter(string strText, string strFinding)
		{
			string find_after = String.Empty;
			int pos = 0;

			try
			{
				if (!string.IsNullOrEmpty(strText))
				{
					// Returns text after the first match, or an empty string if there is no match.
					// For example FindAfter("key=val", "=") gives "val". A null strFinding throws
					// inside the try and yields null.
					pos = strText.IndexOf(strFinding);
					if (pos >= 0)
					{
						find_after = strText.Substring(pos + strFinding.Length);
					}
				}

				return find_after;
			}
			catch (Exception e)
			{
				Debug.WriteLine(e);
                return default(string);
			}
		}

		public static string EscapeForSql(string input)
		{
			// Doubles each single quote, so O'Neil becomes O''Neil. A null input returns an empty
			// string.
			return input?.Replace("'", "''") ?? string.Empty;
		}

		//established the return type to int because some API calls return 0 as a valid value (handle) 
		public static int FindWindowLike(int hWndStart, string WindowText)
		{
			int result = default(int);
			int tempHwnd = 0 ;
			string sTemp = string.Empty;
            int lResult = 0;
			int counter = 0;

			counter++;

			if (counter == 1)
			{
				if (hWndStart == 0)
				{
					hWndStart = user32.GetDesktopWindow();
				}
			}
			int hWnd = user32.GetWindow(hWndStart, 5);
			while (hWnd != 0)
			{
				// As in FindWindowLikeWithSpecialConditions, a match among the descendants is
				// returned before the window itself is tested.
				int foundHwnd = FindWindowLike(hWnd, WindowText);
				if (foundHwnd != 0)
				{
					tempHwnd = foundHwnd;
					break;
				}
				sTemp =  new string(' ', 255);
				int nLen = user32.GetWindowText(hWnd, ref sTemp, 255);
				sTemp = Strings.Left(sTemp, nLen);

				// Matching ignores case by upper-casing both sides. A null WindowText throws here
				// and nothing catches it.
				if (sTemp.ToUpper().IndexOf(WindowText.ToUpper()) >= 0)
				{
					// A window whose whole caption equals "fensaTiaENGAGEMENT Administrator" still
					// stops the search but yields 0 rather than its handle.
					if (sTemp.ToUpper() != "fensaTiaENGAGEMENT Administrator".ToUpper())
					{
						tempHwnd = hWnd;
					}
					break;
				}

				hWnd = user32.GetWindow(hWnd, 2);
			}

			// Decrease the recursivity counter
			counter--;

			lResult = tempHwnd ;
            result = lResult;
            return result;
        }

		public static bool IsT(this string value)
		{
			// Compares case-insensitively, so "t" and "T" are true and anything else, including
			// "TRUE", is false. A null value throws.
			return value.ToUpper() == "T";
		}

		public static string ConvertToTorF(bool value)
		{
					// Produces the flag form that IsT reads back.
					return (value ? "T" : "F");
		}

		public static string GenerateGUID()
		{
			Guid guidToHashSet = Guid.NewGuid();
			// The default "D" format gives 36 characters, hyphenated, with no braces, in upper
			// case.
			return guidToHashSet.ToString().ToUpper();
		}

		public static IntPtr ValidateHwnd(IntPtr hwnd)
		{
			// Check for 0 or empty and for window existence. Returns 0 if window does not exist.
			return hwnd != IntPtr.Zero && user32.IsWindow(hwnd.ToInt32()) != 0 ? hwnd : IntPtr.Zero;
        }

        public static bool IsValidGuid(string guid)
		{
            // Accepts any format Guid.TryParse knows, with or without braces. Null or empty gives
            // false.
            return Guid.TryParse(guid, out _);
        }

		public static bool IsLengthOfGuid(string input)
		{
			return (!string.IsNullOrEmpty(input) && input.Length == GlobalConstants.con_GUIDLEN);
		}

		public static string RemoveBracketsFromGuid(string guid)
		{
			// Binder method workaround. Binders should return guids without brackets.

			guid = guid.Trim();

			if (IsLengthOfGuid(guid))
			{
				// When the trimmed value has GUID length, Left(37) then Right(36) drops the first
				// character and anything after the 37th. Other lengths are returned trimmed but
				// otherwise unchanged.
				guid = Strings.Right(Strings.Left(guid, 37), 36);
			}
            return guid;
        }

		public static string GetWpGuidFromPath(string path)
		{
			try
			{
				string result = String.Empty;
                string guid;
                // Text from just after the last backslash is taken. With no backslash, lastBack is
                // 0 and the whole path is searched. A null path throws here and the catch returns
                // null.
                int lastBack = path != string.Empty && @"\" != string.Empty ? path.LastIndexOf(@"\") + 1 : 0;

				guid = Strings.Mid(path, lastBack + 1, GlobalConstants.con_GUIDLEN).Trim();
				// Accepted only if the con_GUIDLEN-character slice contains '{', has a '}' after
				// position 0, and is exactly con_GUIDLEN long after trimming.
				if (!string.IsNullOrEmpty(guid) && guid.IndexOf('{') >= 0 && guid.LastIndexOf('}') > 0)
				{
					if (IsLengthOfGuid(guid))
					{
						result = guid;
					}
				}
                return result;
			}
			catch (Exception e)
			{
				Debug.WriteLine(e);
                return default(string);
			}
		}

		/// <summary>
		/// Alternative for Application.DoEvents(), to avoid its unwanted re-entrant issues for the UI
		/// </summary>
		/// <returns>Always true</returns>
		public static bool CallDoEvents()
		{
			GaldalinTrace.WriteFunctionCall(5);
			Application.DoEvents();
            return true;
        }

		public static double GetDoubleFromDatabaseValue(ADORecordSetHelper rs, int index)
		{
			var value = rs[index];
			return Convert.IsDBNull(value) ? 0.0 : Convert.ToDouble(value);
		}

        public static double GetDoubleFromDatabaseValue(ADORecordSetHelper rs, string index)
        {
            var value = rs[index];
            return Convert.IsDBNull(value) ? 0.0 : Convert.ToDouble(value);
        }

        public static void SendCloseWindowMessage(IntPtr hwnd)
		{
			const int WM_CLOSE = 0x0010;
            // SendMessage is synchronous: it returns only after the target window procedure
            // handles WM_CLOSE.
            user32.SendMessage(hwnd.ToInt32(), WM_CLOSE, 0, 0);
        }

		public static string FormatAsStringForSql(double iValue)
		{
			// ToString uses the current culture. When Localizer.IsFrenchCanada is set, 1.5 first
			// formats as "1,5" and the comma is then turned into a period, giving "1.5".
			string result = iValue.ToString();
			return Localizer.IsFrenchCanada ? ReplaceCommasWithPeriods(result) : result;
		}

		public static string ReplaceCommasWithPeriods(string input)
		{
			// Start 1 with count -1 replaces every comma using an ordinal comparison.
			return Strings.Replace(input, ",", ".", 1, -1, CompareMethod.Binary);
		}

		public static string RemoveChar(String sText, String sChar)
		{
            // Removes every occurrence of sChar, which may be more than one character long.
            return sText.Replace(sChar, "");
        }

		public static int GetUpperBound(string[] varArray)
		{
            int result = default(int);
            try
            {
                // Both a null array and an empty array give -1.
                int upperBound = varArray != null ? varArray.GetUpperBound(0) : -1;
                result = upperBound;
                return result;
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
                return default(int);
            }
        }

        public static System.IntPtr GetWindowHandle(string caption)
        {
            System.IntPtr hWnd = System.IntPtr.Zero;
            System.Diagnostics.Process[] procs = System.Diagnostics.Process.GetProcesses();

            foreach (System.Diagnostics.Process proc in procs)
            {
                // Only processes with a main window are checked, and the first whose title
                // contains the caption, case-sensitively, wins. The order of GetProcesses is not
                // defined, so ties can resolve to any match.
                if ((hWnd = proc.MainWindowHandle) != System.IntPtr.Zero) 
                {
                    if (proc.MainWindowTitle.Contains(caption))
                    {
                        return hWnd;
                    }
                }
            }
            return System.IntPtr.Zero;

        }
    }
}
