namespace Galdalin.CommonLibrary
{
	using System;
	using System.Text;

	using Microsoft.Win32;

	using Galdalin.CommonLibrary.Tracing;

	/// <summary>
	/// This class is used to validate the Office VSTO add-in installation
	/// </summary>
	public class ValidateInstaller
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public ValidateInstaller()
		{
		}

		#endregion

		#region Member functions

		/// <summary>
		/// Check the Installation of the VS*O.
		/// </summary>
		/// <param name="officeType"></param>
		/// <returns> false if the installation is invalid, true otherwise</returns>
		public static bool ValidateInstallation(OfficeApplicationType officeType)
		{
			// Despite its name, true here means a prerequisite was found, matching the "true
			// otherwise" in the summary.
			bool bCancel = false;

			// The timer is scoped to the whole check; a null Func is cast so the right
			// FunctionTimer overload is chosen.
			using (new FunctionTimer((Func<string>)null))
			{
				try
				{
					// Only Word and Excel are checked; any other application type returns false.
					switch (officeType)
					{
						case OfficeApplicationType.Word:
						case OfficeApplicationType.Excel:
							if (GetOfficeType(officeType, OfficeVersion.Office2003))
							{
								if (ValidateOfficeInstallation(officeType, OfficeVersion.Office2003))
								{
									bCancel = true;
								}
							}

							// Both versions are tested independently, so a machine with either
							// Office version registered and valid yields true.
							if (GetOfficeType(officeType, OfficeVersion.Office2007))
							{
								if (ValidateOfficeInstallation(officeType, OfficeVersion.Office2007))
								{
									bCancel = true;
								}
							}

							break;
					}
				}
				catch (Exception e)
				{
					// Registry or installer errors are traced and swallowed, leaving the result as
					// set before the failure.
					GaldalinTrace.WriteException(e);
				}
			}

			return bCancel;
		}

		/// <summary>
		/// Validate the installation of the OfficeType and OfficeVersion
		/// </summary>
		/// <param name="officeApplicationType"></param>
		/// <param name="officeVersion"></param>
		/// <returns></returns>
		static bool ValidateOfficeInstallation(OfficeApplicationType officeApplicationType, OfficeVersion officeVersion)
		{
			// A single hit among the runtime key and the product's component sets true; none of
			// the checks is required on its own.
			bool bCancel = false;

			using (new FunctionTimer((Func<string>)null))
			{
				try
				{
					// If the Office version is Office 11
					if (officeVersion == OfficeVersion.Office2003)
					{
						if (IsOfficeRuntimeExists(Helper.Resources.Resources.StrVSTOKey))
						{
							bCancel = true;
						}

						switch (officeApplicationType)
						{
							case OfficeApplicationType.Word:
								if (IsComponentExists(
										Helper.Resources.Resources.P_PIA2003,
										Helper.Resources.Resources.C_PIA2003Word))
								{
									bCancel = true;
								}

								break;

							case OfficeApplicationType.Excel:
								if (IsComponentExists(
										Helper.Resources.Resources.P_PIA2003,
										Helper.Resources.Resources.C_PIA2003Excel))
								{
									bCancel = true;
								}

								break;
						}
					}
					else
					{
						// Any version other than 2003 or 2007 leaves the result false.
						if (officeVersion == OfficeVersion.Office2007)
						{
							if (IsOfficeRuntimeExists(Helper.Resources.Resources.StrVSTO2EKey))
							{
								bCancel = true;
							}

							switch (officeApplicationType)
							{
								case OfficeApplicationType.Word:
									if (IsComponentExists(
											Helper.Resources.Resources.P_PIA2007,
											Helper.Resources.Resources.C_PIA2007Word))
									{
										bCancel = true;
									}

									break;

								case OfficeApplicationType.Excel:
									if (IsComponentExists(
											Helper.Resources.Resources.P_PIA2007,
											Helper.Resources.Resources.C_PIA2007Excel))
									{
										bCancel = true;
									}

									break;
							}
						}
					}
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
				}
			}

			return bCancel;
		}

		/// <summary>
		/// Checks whether the given Office application is registered for the given Office version
		/// </summary>
		/// <param name="officeApplicationType"></param>
		/// <param name="officeVersion"></param>
		/// <returns></returns>
		static bool GetOfficeType(OfficeApplicationType officeApplicationType, OfficeVersion officeVersion)
		{
			// Word and Excel are tested in separate ifs rather than an else, but only one can
			// match a given value.
			using (new FunctionTimer((Func<string>)null))
			{
				try
				{
					if (officeApplicationType == OfficeApplicationType.Word)
					{
						switch (officeVersion)
						{
							case OfficeVersion.Office2003:
								if (IsKeyExists(Helper.Resources.Resources.R_Office2003Word))
								{
									return true;
								}

								break;

							case OfficeVersion.Office2007:
								if (IsKeyExists(Helper.Resources.Resources.R_Office2007Word))
								{
									return true;
								}

								break;
						}
					}

					if (officeApplicationType == OfficeApplicationType.Excel)
					{
						switch (officeVersion)
						{
							case OfficeVersion.Office2003:
								if (IsKeyExists(Helper.Resources.Resources.R_Office2003Excel))
								{
									return true;
								}

								break;

							case OfficeVersion.Office2007:
								if (IsKeyExists(Helper.Resources.Resources.R_Office2007Excel))
								{
									return true;
								}

								break;
						}
					}
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
				}
			}

			// Reached on no match and after a traced exception alike, so callers cannot tell the
			// two apart.
			return false;
		}

		/// <summary>
		/// Look up for the Vsto registry keys
		/// </summary>
		/// <param name="vstoKey"></param>
		/// <returns>true if the registry key exists, false otherwise</returns>
		static bool IsOfficeRuntimeExists(string vstoKey)
		{
			using (new FunctionTimer((Func<string>)null))
			{
				try
				{
					// Look for the VSTO key in the registry
					return IsKeyExists(vstoKey);
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
				}
			}

			return false;
		}

		/// <summary>
		/// Loop up for the component location of VSTO_EE_PIA_All_Files instance
		/// </summary>
		/// <param name="strProductType"></param>
		/// <param name="strComponent"></param>
		/// <returns>true if the component exists,false otherwise</returns>
		static bool IsComponentExists(string strProductType, string strComponent)
		{
			using (new FunctionTimer((Func<string>)null))
			{
				try
				{
					string strComponentPath = GetComponentPath(strProductType, strComponent);

					// It is possibe that the installation is installing the product
					if (strComponentPath != null && strComponentPath.Trim().Length > 2)
					{
						return true;
					}

					return false;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
				}
			}

			return false;
		}

		/// <summary>
		/// Gets the Component path for the given component and Office product
		/// </summary>
		/// <param name="product"></param>
		/// <param name="component"></param>
		/// <returns>the Component path</returns>
		static string GetComponentPath(string product, string component)
		{
			using (new FunctionTimer((Func<string>)null))
			{
				try
				{
					// The buffer size is passed by reference; the return code of
					// MsiGetComponentPath is ignored, so only the buffer contents decide the
					// result.
					int maxLength = 1024;
					var lpPathBuf = new StringBuilder(maxLength);

					MsiGetComponentPath(product, component, lpPathBuf, ref maxLength);

					return lpPathBuf.ToString();
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
				}
			}

			// Reached only after an exception, as the try returns on every other path.
			return string.Empty;
		}

		/// <summary>
		/// Windows Installer call that returns the full path of an installed component
		/// </summary>
		/// <param name="szProduct"></param>
		/// <param name="szComponent"></param>
		/// <param name="lpPathBuf"></param>
		/// <param name="pcchBuf"></param>
		/// <returns></returns>
		[System.Runtime.InteropServices.DllImport("MSI.DLL", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		static extern uint MsiGetComponentPath(string szProduct, string szComponent, StringBuilder lpPathBuf, ref int pcchBuf);

		/// <summary>
		/// Look up in the local machine for the subkey
		/// </summary>
		/// <param name="subKey"></param>
		/// <returns>true if the registry key exists, false otherwise</returns>
		static bool IsKeyExists(string subKey)
		{
			// The subkey is always looked up under HKLM\SOFTWARE; the opened key is disposed at
			// once since only its presence matters.
			using (RegistryKey machineKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\" + subKey))
			{
				return machineKey != null;
			}
		}

		#endregion
	}
}
