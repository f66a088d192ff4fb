/*
 * Implements a C-style printf in which SPrintF turns its arguments into a string array and hands
 * it to VSPrintF. VSPrintF consumes the format one character at a time through NextChar. It
 * expands backslash escapes, with Oct2Dec and Hex2Dec giving the numeric ones, and it expands %
 * conversion specifiers. Each specifier reads the next array element in order, starting at the
 * array's lower bound.
 */
using Galdalin.CommonLibrary;
using System;
using System.Linq;
using System.Text;
using UpgradeHelpers.VB6;
using UpgradeHelpers.VB6.Utils;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Galdalin.TrialBalance.Infrastructure
{
	// Converted from mdlPrintF.bas
	public static class mdlPrintF
	{
		public static string SPrintF(string FormatString, params object[] Parms)
		{
			try
			{
				// Place the parameters in a string array
				// to see parms passed around in an object array.
				System.Array p = null;
				// This test fails only when Parms is empty, because its upper bound of -1 is below
				// its lower bound of 0.
				if (Parms.GetUpperBound(0) >= Parms.GetLowerBound(0))
				{
					// The string array keeps the bounds of Parms, so the indexes in the copy loop
					// line up with VSPrintF's counter.
					p = System.Array.CreateInstance(typeof(string), new int[]{Parms.GetUpperBound(0) - Parms.GetLowerBound(0) + 1}, new int[]{Parms.GetLowerBound(0)});
					for (int i = Parms.GetLowerBound(0); i <= Parms.GetUpperBound(0); i++)
					{
						p.SetValue(Convert.ToString(Parms[i]), i);
					}
				}
				else
				{
					// With no arguments, a one-element array is created whose element is null, so
					// VSPrintF never receives a zero-length array.
					p = System.Array.CreateInstance(typeof(string), new int[]{1}, new int[1]);
				}

				return VSPrintF(FormatString, p);
			}
			catch (Exception)
			{

				throw;
			}
		}

		public static string VSPrintF(string FormatString, Array Parms)
		{
			try
			{
				string ch = String.Empty; // current char
				StringBuilder oldFmt = new StringBuilder();
				double x = 0.0;
				string sWidth=String.Empty;
				string sPrecis=String.Empty;
				string Output = String.Empty; // output string
				string sP = String.Empty;
				double value = 0.0;
				double a;
				int exp = 0; // exponent
				string gFormat1 = String.Empty; // %f variant of %g format
				string gFormat2 = String.Empty; // %e variant of %g format
				string outString = String.Empty;
				// Only this counter tracks which argument comes next, and it advances once per %
				// conversion.
				int currentparm = Parms.GetLowerBound(0);
				StringBuilder workingString = new StringBuilder();
				// NextChar trims this local copy of the format until it is empty; the caller's
				// string is left as it was.
				while (FormatString != String.Empty) // scan character by character
				{
					ch = NextChar(ref FormatString);
					if (ch == "\\") // character escape encoding needed
					{
						ch = NextChar(ref FormatString);
						if (ch == "a") // alert
						{
							workingString.Append(Strings.Chr(7));
						}
						else if (ch == "b") // backspace
						{
							workingString.Append(((char) 8));
						}
						else if (ch == "f") // formfeed
						{
							workingString.Append(((char) 12));
						}
						else if (ch == "n") // linefeed
						{
							workingString.Append(((char) 10));
						}
						else if (ch == "r") // carriage return
						{
							workingString.Append(((char) 13));
						}
						else if (ch == "t") // tab
						{
							workingString.Append(((char) 9));
						}
						else if (ch == "v") // vertical tab
						{
							workingString.Append(((char) 11));
						}
						else if (String.CompareOrdinal(ch, "0") >= 0 && String.CompareOrdinal(ch, "9") <= 0) // octal char
						{
							sP = ch;
							// Strings.Left returns "" at the end of the format, and IndexOf("") is
							// 0, so the first test still passes there; the length check is what
							// stops the loop at the end of the string.
							while (("01234567".IndexOf(Strings.Left(FormatString, 1)) + 1) != 0 && FormatString.Length > 0)
							{
								sP += NextChar(ref FormatString);
							}
							// Octal digits are gathered greedily, so "\101" becomes code 65.
							workingString.Append(Strings.Chr(Oct2Dec(sP)));
						}
						else if (ch == "x") // hex char
						{
							sP = String.Empty;
							// As in the octal case, the length check is what ends the scan at the
							// end of the format.
							while ((("0123456789ABCDEFabcdef").IndexOf(Strings.Left(FormatString, 1)) + 1) != 0 && FormatString.Length > 0)
							{
								sP += NextChar(ref FormatString);
							}
							workingString.Append(Strings.Chr(Hex2Dec(sP)));
						}
						else if (ch == "\\") // backslash
						{
							workingString.Append("\\");
						}
						else if (ch == "%") // percent sign
						{
							workingString.Append("%");
						}
						else
						{
							// An unknown escape such as "\q" outputs just the character after the
							// backslash.
							workingString.Append(ch);
						}
					}
					else if (ch == "%") // formatting is required...
					{
						ch = NextChar(ref FormatString);
						if (ch == "%") // %% is 1 percent sign
						{
							workingString.Append("%");
						}
						else
						{
							oldFmt = new StringBuilder(String.Empty);
							sWidth = String.Empty;
							sPrecis = String.Empty;
							// Only -, + and # count as flags; a leading 0 falls through to the
							// width digits below.
							while (ch == "-" || ch == "+" || ch == "#")
							{
								oldFmt.Append(ch);
								ch = NextChar(ref FormatString);
							} // end while
							// For a single character, double.TryParse succeeds only on a digit,
							// and it fails on the "" that NextChar returns at the end, so width
							// digits gather here; "%05d" gets width 5, padded with spaces.
							while (double.TryParse(ch, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out value))
							{
								sWidth += ch;
								ch = NextChar(ref FormatString);
							}
							if (ch == ".") // precision is used.
							{
								ch = NextChar(ref FormatString);
								while (double.TryParse(ch, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out a))
								{
									// pick up precision first
									sPrecis += ch;
									ch = NextChar(ref FormatString);
								} // end while
							} // end outer if
							// ch now holds the conversion letter, or "" if the format ended inside
							// the specifier.
							switch (ch)
							{
								// now get type of print format
								case "d": 
								case "i": // treat ints and doubles the same here
								 
									// The digits come from the absolute value, so the sign can be
									// added after zero-padding: "%.5d" with -42 gives "-00042".
									x = GaldalinConvert.ToInt32(((string) Parms.GetValue(currentparm)));
									Output = System.Math.Abs(x).ToString();
									if (sPrecis != "")
									{
										if (Conversion.Val(sPrecis) > Output.Length)
										{
											Output = (new string('0', Convert.ToInt32(Conversion.Val(sPrecis) - Output.Length))) + Output;
										}
									}
									if (x < 0)
									{
										Output = "-" + Output;
									}
									else if ((oldFmt.ToString().IndexOf('+') + 1) != 0)
									{
										Output = "+" + Output;
									}
									else if (oldFmt.ToString().IndexOf('-') + 1 == 0)
									{
										Output = " " + Output;
									}
									break;
								case "u": 
									x = GaldalinConvert.ToInt32(((string) Parms.GetValue(currentparm)));
									if (x < 0)
									{
										// Negative values wrap into a 16-bit unsigned range: -1
										// becomes 65535.
										x = x + 65536;
									}
									Output = x.ToString();
									if (sPrecis != "")
									{
										if (Conversion.Val(sPrecis) > Output.Length)
										{
											Output = (new string('0', Convert.ToInt32(Conversion.Val(sPrecis) - Output.Length))) + Output;
										}
									}
									break;
								case "o": 
									x = GaldalinConvert.ToInt32(((string) Parms.GetValue(currentparm)));
									Output = Convert.ToString(Convert.ToInt32(x), 8);
									if (sPrecis != "")
									{
										if (Conversion.Val(sPrecis) > Output.Length)
										{
											Output = (new string('0', Convert.ToInt32(Conversion.Val(sPrecis) - Output.Length))) + Output;
										}
									}
									// The # prefix goes in after precision padding, so it is not
									// counted toward the precision.
									if ((oldFmt.ToString().IndexOf('#') + 1) != 0)
									{
										Output = "0" + Output;
									}
									break;
								case "x": 
								case "X": 
									x = GaldalinConvert.ToInt32(((string) Parms.GetValue(currentparm)));
									Output = Convert.ToInt32(x).ToString("X");
									if (ch == "x")
									{
										Output = Output.ToLower();
									}
									if (sPrecis != "")
									{
										if (Conversion.Val(sPrecis) > Output.Length)
										{
											Output = (new string('0', Convert.ToInt32(Conversion.Val(sPrecis) - Output.Length))) + Output;
										}
									}
									// The "0x" prefix is lowercase even for %X, and it comes after
									// zero-padding: "%#.4x" with 255 gives "0x00ff".
									if ((oldFmt.ToString().IndexOf('#') + 1) != 0)
									{
										Output = "0x" + Output;
									}
									break;
								case "f": 
									x = GaldalinConvert.ToDouble(((string) Parms.GetValue(currentparm)));
									if (sPrecis == "")
									{
										sPrecis = "6";
									}
									// The default precision is six decimals; "%.2f" with -3.14159
									// formats 3.14 and then prefixes "-".
									Output = StringsHelper.Format(System.Math.Abs(x), "0." + (new string('0', Convert.ToInt32(Conversion.Val(sPrecis)))));
									if (x < 0)
									{
										Output = "-" + Output;
									}
									else if ((oldFmt.ToString().IndexOf('+') + 1) != 0)
									{
										Output = "+" + Output;
									}
									else if (oldFmt.ToString().IndexOf('-') + 1 == 0)
									{
										Output = " " + Output;
									}
									break;
								case "e": 
								case "E": 
									x = GaldalinConvert.ToDouble(((string) Parms.GetValue(currentparm)));
									a = System.Math.Abs(x);
									exp = 0;
									// The mantissa is normalised into [1, 10) by counting
									// divisions or multiplications by ten; zero stays 0 with
									// exponent 0. For example, 12345 becomes 1.2345 with exp 4.
									if (a >= 10.0)
									{
										while (a >= 10.0)
										{
											a /= 10.0;
											exp++;
										}
									}
									else
									{
										while (a < 1.0 && a != 0.0)
										{
											a *= 10.0;
											exp--;
										}
									}
									if (sPrecis == "")
									{
										sPrecis = "6";
									}
									Output = StringsHelper.Format(a, "0." + (new string('0', Convert.ToInt32(Conversion.Val(sPrecis)))));
									// A zero precision can leave a bare trailing decimal point,
									// which is removed here.
									if (Strings.Right(Output, 1) == ".")
									{
										Output = Strings.Left(Output, Output.Length - 1);
									}
									// The exponent always has a sign and three digits: "%.2e" with
									// 12345 gives " 1.23e+004" once the sign step below runs.
									Output = Output + ch + (exp < 0 ? "-" : "+") + StringsHelper.Format(System.Math.Abs(exp), "000");
									if (x < 0)
									{
										Output = "-" + Output;
									}
									else if ((oldFmt.ToString().IndexOf('+') + 1) != 0)
									{
										Output = "+" + Output;
									}
									else if (oldFmt.ToString().IndexOf('-') + 1 == 0)
									{
										Output = " " + Output;
									}
									break;
								case "g": 
								case "G": 
									x = GaldalinConvert.ToDouble(((string) Parms.GetValue(currentparm)));
									if (sPrecis == "")
									{
										sPrecis = "6";
									}
									// The '#' placeholders drop trailing zeros, so the precision
									// caps the decimals instead of fixing them.
									gFormat1 = StringsHelper.Format(System.Math.Abs(x), "0." + (new string('#', Convert.ToInt32(Conversion.Val(sPrecis)))));
									if (x < 0)
									{
										gFormat1 = "-" + gFormat1;
									}
									else if ((oldFmt.ToString().IndexOf('+') + 1) != 0)
									{
										gFormat1 = "+" + gFormat1;
									}
									else if (oldFmt.ToString().IndexOf('-') + 1 == 0)
									{
										gFormat1 = " " + gFormat1;
									}
									x = GaldalinConvert.ToDouble(((string) Parms.GetValue(currentparm)));
									a = System.Math.Abs(x);
									exp = 0;
									if (a >= 10.0)
									{
										while (a >= 10.0)
										{
											a /= 10.0;
											exp++;
										}
									}
									else
									{
										while (a < 1.0 && a != 0.0)
										{
											a *= 10.0;
											exp--;
										}
									}
									if (sPrecis == "")
									{
										sPrecis = "6";
									}
									// This is the exponent form of the same value, built the way
									// %e builds it but without trailing zeros.
									gFormat2 = StringsHelper.Format(a, "0." + (new string('#', Convert.ToInt32(Conversion.Val(sPrecis)))));
									if (Strings.Right(gFormat2, 1) == ".")
									{
										gFormat2 = Strings.Left(gFormat2, gFormat2.Length - 1);
									}
									gFormat2 = gFormat2 + ((ch == "G") ? "E" : "e") + (exp < 0 ? "-" : "+") + StringsHelper.Format(System.Math.Abs(exp), "000");
									if (x < 0)
									{
										gFormat2 = "-" + gFormat2;
									}
									else if ((oldFmt.ToString().IndexOf('+') + 1) != 0)
									{
										gFormat2 = "+" + gFormat2;
									}
									else if (oldFmt.ToString().IndexOf('-') + 1 == 0)
									{
										gFormat2 = " " + gFormat2;
									}
									// The shorter form wins, and a tie keeps the fixed form:
									// 0.0001 gives " 0.0001" and " 1e-004", both 7 characters, so
									// " 0.0001" is used.
									Output = (gFormat1.Length > gFormat2.Length) ? gFormat2 : gFormat1;
									break;
								case "c": 
									// Convert.ToByte throws for values outside 0–255.
									x = Convert.ToByte(GaldalinConvert.ToDouble(((string) Parms.GetValue(currentparm))));
									Output = Strings.Chr(Convert.ToInt32(x)).ToString();
									break;
								case "s": 
									Output = Convert.ToString(Parms.GetValue(currentparm));
									break;
								default: 
									// An unrecognised conversion echoes its specifier text. The
									// counter below still advances, so the specifier uses up an
									// argument slot. A trailing lone "%" comes out as "%".
									Output = "%" + oldFmt.ToString() + sWidth + ((sPrecis != "") ? "." + sPrecis : "") + ch;
									break;
							} // end switch
							// pad the strings
							if (sWidth != String.Empty)
							{
								// Width is a minimum. Shorter output is right-aligned with spaces,
								// or left-aligned under the - flag, and longer output is never
								// cut.
								if (Conversion.Val(sWidth) > Output.Length)
								{
									if ((oldFmt.ToString().IndexOf('-') + 1) != 0)
									{
										Output += new string(' ', Convert.ToInt32(Conversion.Val(sWidth) - Output.Length));
									}
									else
									{
										Output = (new string(' ', Convert.ToInt32(Conversion.Val(sWidth) - Output.Length))) + Output;
									}
								}
							}
							// Each conversion reads the element at this index, so more specifiers
							// than arguments makes GetValue throw an index exception.
							++currentparm;
							workingString.Append(Output);
						} // end else
					}
					else
					{
						workingString.Append(ch);
					}
				} // end while
				{
					outString = workingString.ToString();
					return outString;
				}
			}
			catch (Exception)
			{

				throw;
			}
		}

		// returns the next character in Buffer and removes it from Buffer
		private static string NextChar(ref string Buffer)
		{
			try
			{
				string temp_string = String.Empty;
				// Strings.Mid returns "" for an empty Buffer instead of throwing, and the scanning
				// loops rely on that "" to stop.
				temp_string = Strings.Mid(Buffer, 1, 1);
				Buffer = Strings.Mid(Buffer, 2);
				return temp_string;
			}
			catch (Exception)
			{

				throw;
			}
		}

		private static int Oct2Dec(string Octal)
		{
			try
			{
				int temp = 0;
				while (Octal != String.Empty)
				{
					// Each digit is weighted in base eight from left to right: "101" gives
					// ((1*8)+0)*8+1 = 65.
					temp = Convert.ToInt32((temp * 8) + Conversion.Val(NextChar(ref Octal)));
				}
				return temp;
			}
			catch (Exception)
			{

				throw;
			}
		}

		private static int Hex2Dec(string Hexadecimal)
		{
			try
			{
				// The digits are parsed as base 16, so "41" gives 65.
				int temp = Convert.ToInt32(Hexadecimal, 16); // from Hex Back to decimal for Visual Basic to interpret
				return temp;
			}
			catch (Exception)
			{

				throw;
			}
		}
	}
}
