using System.IO;
using System;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.Security.Principal;
using System.Security.AccessControl;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Model;

namespace Galdalin.TorreZa.StandAlone
{
	/// <summary>
	/// Contains all information about client (Name, Folder Name, begin date and end date of client).
	/// </summary>
	public class ClientInfo
	{
		private string m_FolderName = string.Empty;
		private string m_Name = string.Empty;
		private DateTime m_BeginDate = DateTime.MinValue;
		private DateTime m_EndDate = DateTime.MinValue;
		private string m_BrowsedFolder = string.Empty;

		public event EventDisplayHelp OnDisplayHelp;

		/// <summary>
		/// Gets or sets the name of the client folder.
		/// </summary>
		public string FolderName
		{
			get { return m_FolderName; }
			set { m_FolderName = value; }
		}

		/// <summary>
		/// Gets or sets the name of the client.
		/// </summary>
		public string ClientName
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		/// <summary>
		/// Gets or sets the begin date.
		/// </summary>
		public DateTime ClientBeginDate
		{
			get { return m_BeginDate; }
			set { m_BeginDate = value; }
		}

		/// <summary>
		/// Gets or sets the end date.
		/// </summary>
		public DateTime ClientEndDate
		{
			get { return m_EndDate; }
			set { m_EndDate = value; }
		}

		/// <summary>
		/// Gets or sets the browsed folder.
		/// </summary>
		public string BrowsedFolder
		{
			get { return m_BrowsedFolder; }
			set { m_BrowsedFolder = value; }
		}

		/// <summary>
		/// Returns whether give overall information is verify or not.
		/// </summary>
		/// <param name="errorString">is the error message which indicates the invalid cause</param>
		/// <returns>the flag indicates whether the information is valid</returns>
		public bool Validate(ref string errorString)
		{
			using (FunctionTimer f = new FunctionTimer(3))
			{
				try
				{
					// Checks run in this order and the first failure sets errorString. On success,
					// or on an exception, errorString is left unchanged.
					if (!Directory.Exists(m_FolderName))
					{
						errorString = Galdalin.KT.Model.Helper.Resources.Resource.MSG_ClientInfo_InvalidFolder;
						return false;
					}

					// A name of only whitespace counts as empty.
					if (m_Name.Trim() == string.Empty)
					{
						errorString = Galdalin.KT.Model.Helper.Resources.Resource.MSG_ClientInfo_EmptyName;
						return false;
					}

					// Only the date parts are compared, so begin and end on the same day pass
					// whatever their times.
					if (m_BeginDate.Date > m_EndDate.Date)
					{
						errorString = Galdalin.KT.Model.Helper.Resources.Resource.MSG_ClientInfo_WrongBeginDate;
						return false;
					}

					return true;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					return false;
				}

			}
		}

		/// <summary>
		/// Reads client information from a given folder.
		/// </summary>
		/// <param name="folderPath">is the specified folder</param>
		public void ReadClientInfo(string folderPath)
		{
			using (FunctionTimer f = new FunctionTimer(3))
			{
				try
				{
					string fileName = string.Empty;
					fileName = Path.Combine(folderPath,"ClientInfo.ktci");
					// When the file is missing, the current values and the folder name stay
					// unchanged.
					if (File.Exists(fileName))
					{
						XmlDocument xmlDoc = new XmlDocument();
						xmlDoc.Load(fileName);

						// XML(XmlNode) logs its own errors, so the folder is assigned even if
						// reading stopped partway.
						XML(xmlDoc.DocumentElement);
						this.m_FolderName = folderPath;
					} 
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		/// <summary>
		/// Writes client information to a certain folder.
		/// </summary>
		/// <returns>Returns whether the action is successful.</returns>
		public bool SaveClientInfo()
		{
			using (FunctionTimer f = new FunctionTimer(3))
			{
				try
				{
					string fileName = Path.Combine(m_FolderName, "ClientInfo.ktci");

					XmlDocument xmlDoc = new XmlDocument();
					// Parsing the generated string first means a failed XML() (empty string)
					// throws here and nothing is written.
					xmlDoc.LoadXml(XML());
					
					// The new content is saved completely before the old file is removed, so a
					// failing save leaves the old file in place.
					string tempFileName = fileName + ".tmp";


					try
					{
						xmlDoc.Save(tempFileName);

						//If client info file exists delete it first
						if (File.Exists(fileName))
						{
							// File.Move throws when the target exists, so the old file must be
							// deleted first.
							File.Delete(fileName);
						}
						File.Move(tempFileName, fileName);

					}
					catch (Exception ex)
					{
						GaldalinTrace.WriteException(ex);
						
						//If client info file currently has microsoft office app open and use doesn't have write permission
						//to the file then UnauthorizedAccessException will be thrown
						if (ex is UnauthorizedAccessException)
						{
							MessageBox.Show(Galdalin.KT.Model.Helper.Resources.Resource.MSG_ClientInfo_NoWritePermission, "DalsaNix fx TorreZa", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						return false;
					}

				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);					
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Reads client information from a given xml node.
		/// </summary>
		/// <param name="xmlNode">specifies the parent xml node</param>
		public void XML(XmlNode xmlNode)
		{
			using (FunctionTimer f = new FunctionTimer(3))
			{
				try
				{
					// A missing element makes SelectSingleNode return null and throws. Fields
					// already assigned keep their new values.
					m_Name = xmlNode.SelectSingleNode("Name").InnerText;

					// Convert.ToDateTime parses with the current culture, matching
					// DateTime.ToString in XML(). A file written under another culture may fail to
					// read.
					m_BeginDate = Convert.ToDateTime(xmlNode.SelectSingleNode("BeginDate").InnerText);
					m_EndDate = Convert.ToDateTime(xmlNode.SelectSingleNode("EndDate").InnerText);
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		/// <summary>
		/// Reads client information from a given xml string.
		/// </summary>
		/// <param name="xmlString">specifies a given xml string</param>
		public void XML(string xmlString)
		{
			using (FunctionTimer f = new FunctionTimer(3))
			{
				try
				{
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.LoadXml(xmlString);
					XML(xmlDoc.DocumentElement);
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		/// <summary>
		/// Genrates client information in a form of xml string
		/// </summary>
		/// <returns>Returns xml in a string format</returns>
		public string XML()
		{
			using (FunctionTimer f = new FunctionTimer(3))
			{
				try
				{
					StringBuilder xmlString = new StringBuilder();

					xmlString.Append("<ClientInfo>" + Environment.NewLine);
					// Escaping keeps characters like & and < in the name from breaking the XML.
					xmlString.Append("<Name>" + System.Security.SecurityElement.Escape(this.ClientName) + "</Name>" + Environment.NewLine);
					xmlString.Append("<BeginDate>" + this.ClientBeginDate.ToString() + "</BeginDate>" + Environment.NewLine);
					xmlString.Append("<EndDate>" + this.ClientEndDate.ToString() + "</EndDate>" + Environment.NewLine);
					xmlString.Append("</ClientInfo>" + Environment.NewLine);

					return xmlString.ToString();
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					return string.Empty;
				}
			}
			
		}

		/// <summary>
		/// Refresh the information in the instance of the ClientInfo instance with current information
		/// </summary>
		public void RefreshData()
		{
			// Re-reads from the stored folder; if the file is gone, the current values are kept.
			ReadClientInfo(m_FolderName);
		}


		/// <summary>
		/// Displays client information in a pop-up modal dialog.
		/// </summary>
		/// <param name="showBrowse">indicates whether browse button will be displayed</param>
		/// <param name="DialogTitle">indicates the text of the modal dialog</param>
		/// <returns>Returns dialog result.</returns>
		public DialogResult ShowUI(bool showBrowse, string DialogTitle)
		{
			try
			{
				ClientInfoUI clientInfoUI = new ClientInfoUI(this, showBrowse);
				// Help requests from the dialog are passed on to this instance's OnDisplayHelp
				// subscribers.
				clientInfoUI.OnDisplayHelp += new EventDisplayHelp(clientInfo_OnDisplayHelp);


				// Set dialog title if this parameter is not empty
				if (DialogTitle.Trim().Length > 0)
				{
					clientInfoUI.Text = DialogTitle;
				}

				DialogResult dialogResult = clientInfoUI.ShowDialog();

				clientInfoUI = null;

				return dialogResult;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				// Any failure is reported as Cancel, the same as the user dismissing the dialog.
				return DialogResult.Cancel;
			}

			
		}

		void clientInfo_OnDisplayHelp()
		{
			try
			{
				DisplayHelp();

			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);

			}
		}

		protected virtual void DisplayHelp()
		{
			try
			{
				if (OnDisplayHelp != null)
				{
					OnDisplayHelp();
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}
	}
}
