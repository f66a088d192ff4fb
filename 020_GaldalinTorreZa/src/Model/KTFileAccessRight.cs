using System;
using System.Security.Principal;
using System.Security.AccessControl;
using System.IO;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.TorreZa.Model
{
	/// <summary>
	///Summary description for KTFileAccessRight
	/// </summary>
	public class KTFileAccessRight
	{
		private string m_Filepath = string.Empty;

		//File permission
		private bool m_IsDenyRead = false;
		private bool m_IsDenyReadData = false;
		private bool m_IsDenyWrite = false;
		private bool m_IsDenyWriteData = false;

		private bool m_IsAllowRead = false;
		private bool m_IsAllowReadData = false;
		private bool m_IsAllowWrite = false;
		private bool m_IsAllowWriteData = false;

		/// <summary>
		/// Any failure here is only logged, so all flags stay false and every Has...Permission
		/// method returns false.
		/// </summary>
		public KTFileAccessRight(string path)
		{
			using(FunctionTimer f = new FunctionTimer(3))
			{
				try
				{
					m_Filepath = path;
					SetAccessRights();

				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		private void SetAccessRights()
		{
			using (FunctionTimer f = new FunctionTimer(3))
			{
				try
				{
                    FileSystemAccessRule accessRule = null;
                    //Get file permission
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(m_Filepath);
					// Explicit and inherited rules are both read, with identities as SIDs so they
					// can be compared with the user's SID and group SIDs.
					AuthorizationRuleCollection rules = fileInfo.GetAccessControl().GetAccessRules(true, true, typeof(SecurityIdentifier));
                    //User current login user
					WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent();


					// First pass applies rules granted to the login user's own SID.
					foreach (AuthorizationRule rule in rules)
					{

                        accessRule = (FileSystemAccessRule)rule;
						//Check rule's identity against login user
						if (currentIdentity.User.Value.Equals(rule.IdentityReference.Value))
						{
							ApplyRule(accessRule);
						}
					}


					//Compare permission rules also with login user's groups
					for (int i = 0; i < currentIdentity.Groups.Count; i++)
					{
						for (int j = 0; j < rules.Count; j++)
						{
                            accessRule = (FileSystemAccessRule)rules[j];
							if (currentIdentity.Groups[i].Equals(accessRule.IdentityReference))
							{
								ApplyRule(accessRule);
							}
						}
					}

					GaldalinTrace.WriteLine("Access permission for folder " + m_Filepath);
					GaldalinTrace.WriteLine("Deny Read : " + m_IsDenyRead);
					GaldalinTrace.WriteLine("Deny Read Data : " + m_IsDenyReadData);
					GaldalinTrace.WriteLine("Deny Write : " + m_IsDenyWrite);
					GaldalinTrace.WriteLine("Deny Write Data: " + m_IsDenyWriteData);

					GaldalinTrace.WriteLine("Allow Read : " + m_IsAllowRead);
					GaldalinTrace.WriteLine("Allow Read Data : " + m_IsAllowReadData);
					GaldalinTrace.WriteLine("Allow Write : " + m_IsAllowWrite);
					GaldalinTrace.WriteLine("Allow Write Data: " + m_IsAllowWriteData);


				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		/// <summary>
		/// Records what a rule for the login user or one of its groups denies or allows.
		/// </summary>
		private void ApplyRule(FileSystemAccessRule accessRule)
		{
			// Flags are only ever set to true, so the order of rules does not matter and one
			// matching deny rule is enough.
			if (accessRule.AccessControlType == AccessControlType.Deny)
			{
				if ((HasPermission(FileSystemRights.Read, accessRule)))
				{
					m_IsDenyRead = true;
				}
				if ((HasPermission(FileSystemRights.ReadData, accessRule)))
				{
					m_IsDenyReadData = true;
				}
				if ((HasPermission(FileSystemRights.Write, accessRule)))
				{
					m_IsDenyWrite = true;
				}
				if ((HasPermission(FileSystemRights.WriteData, accessRule)))
				{
					m_IsDenyWriteData = true;
				}
			}
			else if (accessRule.AccessControlType == AccessControlType.Allow)
			{
				if ((HasPermission(FileSystemRights.Read, accessRule)))
				{
					m_IsAllowRead = true;
				}
				if ((HasPermission(FileSystemRights.ReadData, accessRule)))
				{
					m_IsAllowReadData = true;
				}
				if ((HasPermission(FileSystemRights.Write, accessRule)))
				{
					m_IsAllowWrite = true;
				}
				if ((HasPermission(FileSystemRights.WriteData, accessRule)))
				{
					m_IsAllowWriteData = true;
				}
			}
		}

		/// <summary>
		/// Compare permission with current item
		/// </summary>
		/// <param name="fileRight"></param>
		/// <param name="fileRule"></param>
		/// <returns></returns>
		private bool HasPermission(FileSystemRights fileRight, FileSystemAccessRule fileRule)
		{
			bool ret = true;
			// Every bit of fileRight must be present in the rule. Read combines several bits
			// including ReadData, so a rule granting only ReadData matches ReadData but not Read.
			ret = ((fileRight & fileRule.FileSystemRights) == fileRight);

			return ret;
		}

		/// <summary>
		/// Returns whether current user has Read Permission for the folder
		/// </summary>
		/// <returns></returns>
		public bool HasReadPermission()
		{
			// A deny always wins; with no matching allow rule the result is also false.
			if ((!m_IsDenyRead) && (m_IsAllowRead))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Returns whether current user has Read Data Permission for the folder
		/// </summary>
		/// <returns></returns>
		public bool HasReadDataPermission()
		{
			if ((!m_IsDenyReadData) && (m_IsAllowReadData))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Returns whether current user has Write Permission for the folder
		/// </summary>
		/// <returns></returns>
		public bool HasWritePermission()
		{
			if ((!m_IsDenyWrite) && (m_IsAllowWrite))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Returns whether current user has Write Data Permission for the folder
		/// </summary>
		/// <returns></returns>
		public bool HasWriteDataPermission()
		{
			if ((!m_IsDenyWriteData) && (m_IsAllowWriteData))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
