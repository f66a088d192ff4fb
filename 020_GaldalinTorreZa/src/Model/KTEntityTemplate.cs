/*
 * A template entry that wraps a template file at the inherited Path and hands file work to an
 * ITemplateManager that a caller attaches. The description is read lazily from a custom document
 * property of the file. Creating a workpaper first picks a unique target name, then asks the
 * manager. Help copying looks for a .chm file one folder above the template's folder. Failures are
 * traced and become empty results instead of exceptions.
 */
namespace Galdalin.TorreZa.Model
{
	using System;
	using System.IO;
	using System.Windows.Forms;

	using Galdalin.CommonLibrary;
	using Galdalin.CommonLibrary.Tracing;

	public class KTEntityTemplate : KTEntity
	{
		string						m_TemplateDesc = string.Empty;
		string						m_TemplateFileIdentifier = string.Empty;
		ITemplateManager			m_TemplateManager;

		public KTEntityTemplate()
		{
		}

		public string TemplateDescription
		{
			get
			{
				using(FunctionTimer ft = new FunctionTimer(3u))  
				{
					try
					{
						// Blank or whitespace counts as not loaded, so a description set to spaces
						// is replaced from the file on the next read. A failed lookup returns
						// empty and leaves the field blank, so the next read tries again.
						if (m_TemplateDesc.Trim() == string.Empty)
						{
							//Lazy evaluation of Template Description
							m_TemplateDesc = KTStatic.FileWrapper.GetCustomDocumentProperty(Path, "WorkpaperDescription").ToString();
						}
						return m_TemplateDesc;
					}
					catch(Exception ex)
					{
						GaldalinTrace.WriteException(ex);
						return string.Empty;
					}
				}
			}
			set
			{
				m_TemplateDesc = value;
			}
		}
		
		public string TemplateFileIdentifier
		{
			get
			{
				return m_TemplateFileIdentifier;
			}
			set
			{
				m_TemplateFileIdentifier = value;
			}
		}

		public ITemplateManager TemplateManager
		{
			get
			{
				return m_TemplateManager;
			}
			set
			{
				m_TemplateManager = value;
			}
		}

		public string CreateWorkPaper(string fileLocation)
		{
			using(FunctionTimer ft = new FunctionTimer(4u))  
			{
				try
				{
					// With no manager attached nothing is created and the result is empty, the
					// same as on failure, so TemplateManager must be set first.
					if (m_TemplateManager != null)
					{
						//Get the unique name to create a new workpaper
						string targetFileNameOnly = KTStatic.GetUniqueFileName(fileLocation, DisplayName, m_TemplateManager.GetFileExtension());
						// Path is the source template; the manager gets the bare target name and
						// the folder separately, plus this entity.
						return m_TemplateManager.CreateWorkPaperFromTemplate(Path, 
							targetFileNameOnly, fileLocation, this);
					}
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
			return string.Empty;
		}
		public void PreviewTemplate()
		{
			using(FunctionTimer ft = new FunctionTimer(4u))  
			{
				try
				{
					if (m_TemplateManager != null)
					{
						m_TemplateManager.PreviewTemplate(Path, this);
					}
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}
		public void CopyHelp ( string destinationFolder)
		{
			using(FunctionTimer ft = new FunctionTimer(3u))  
			{
				try
				{
					// The help file sits in the parent of the template's folder; for example,
					// template C:\T\Cat\a.dot gives source folder C:\T.
					string sourceFolder = Directory.GetParent(System.IO.Path.GetDirectoryName(Path)).FullName;
				
					string titlehelpFileName = KTStatic.FileWrapper.GetCustomDocumentProperty(Path, "KTTitleHelpCHMFile").ToString()
						+".chm";
				
					string source = System.IO.Path.Combine(sourceFolder, titlehelpFileName);
					string dest = System.IO.Path.Combine(destinationFolder, titlehelpFileName);

					// An existing copy at the destination is kept, and a missing source is skipped
					// without a message.
					if (File.Exists(source) && !File.Exists(dest) )
						        File.Copy(source , dest );
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		public override string ToString()
		{
			try
			{
				// Shows the name without its extension; for example, Audit.dot becomes Audit.
				return System.IO.Path.GetFileNameWithoutExtension(Name);
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				return Name;
			}
			
		}

	}

}
