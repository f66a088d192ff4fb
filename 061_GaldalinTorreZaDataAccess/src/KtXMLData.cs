using System;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System.IO;


namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// Summary description for KtXMLData.
	/// </summary>
	public class KtXMLData
	{
		// Salt placeholder: supply the deployment value
		private static readonly byte[] m_KT_Salt = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

		private XmlDocument m_xDocData;			
		private string m_strRootElement = string.Empty;
		protected bool m_bLoaded;

		// For schema validation
		private bool m_bSchemaLoaded;
		private XmlValidationResult m_eXMLDocumentValid   = XmlValidationResult.SchemaNotLoaded;
		private ValidationEventHandler m_eventHandler;
		private	string m_strXmlValidationLastMessage = string.Empty;

		public XmlDocument STXmlDocument
		{
			get
			{
				return m_xDocData;
			}
		}

		public bool IsLoaded
		{
			get
			{
				return m_bLoaded;
			}
		}

		public string RootElementName
		{
			get
			{
				return m_strRootElement;
			}
		}

		public XmlValidationResult ValidationResult
		{
			get
			{
				if(m_bSchemaLoaded)
				{
					return m_eXMLDocumentValid;
				}
				else
				{
					return XmlValidationResult.SchemaNotLoaded;
				}
			}
		}

		public string XmlValidationLastMessage
		{
			get
			{
				return m_strXmlValidationLastMessage;
			}
		}

		public KtXMLData()
		{
		}

		public KtXMLData(string strRootElement)
		{		
			try
			{
				if(!m_bLoaded)
				{					
					m_xDocData = new XmlDocument();
					XmlElement rootElement = m_xDocData.CreateElement(strRootElement);
					m_xDocData.AppendChild(rootElement);
					m_bLoaded = true;
					m_strRootElement = strRootElement;										
				}
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}						
		}

		public KtXMLData(string strRootElement, string strXMLPath)
		{			
			using ( new FunctionTimer() )
			{
				try
				{
					if(!m_bLoaded)
					{					
						m_xDocData = new XmlDocument();
						m_xDocData.XmlResolver = null;
						m_xDocData.Load(strXMLPath);
						m_bLoaded = true;
						m_strRootElement = strRootElement;

						Decrypt();			// Data is encrypted in the title, cell properties, options and listentry xml files
					}
				}
				catch(XmlException xmlEx)
				{  
					// The Root element is missing error is encountered while reading a new  xml file in RO mode.:(
					if(String.Compare(xmlEx.Message, "Root element is missing.", true) == 0)
					{
						XmlElement rootElement = m_xDocData.CreateElement(strRootElement);
						m_xDocData.AppendChild(rootElement);
						m_bLoaded = true;
						m_strRootElement = strRootElement;
					}
					else
					{
						throw;
					}
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}            
			}
		}

		public KtXMLData(string strRootElement, CachedDataItem cDataItem)
		{
			using ( new FunctionTimer() )
			{
				try
				{
					if(!m_bLoaded)
					{					
						m_xDocData = new XmlDocument();
						m_xDocData.XmlResolver = null;
						m_xDocData.LoadXml(cDataItem.Xml);
						m_bLoaded = true;
						m_strRootElement = strRootElement;

						Decrypt();			// Data is encrypted in the title, cell properties and listentry xml files
					}
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}            
			}	
		}

		public KtXMLData(string strRootElement, XmlDocument xmlDataCache)
		{
			using ( new FunctionTimer() )
			{
				try
				{
					if(!m_bLoaded)
					{					
						m_xDocData = xmlDataCache.Clone() as XmlDocument;
						m_bLoaded = true;
						m_strRootElement = strRootElement;

						Decrypt();			// Data is encrypted in the title, cell properties and listentry xml files
					}
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}            
			}	
		}

		public virtual void SaveDataToFile(string strXMLPath)
		{
			using ( new FunctionTimer(strXMLPath) )
			{
				try
				{
					m_xDocData.Save(strXMLPath);			
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		public XmlNodeList GetSelectedNodeLists(string strXPath)
		{
			try
			{
				return m_xDocData.SelectNodes(strXPath);
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public XmlNode GetSelectedNode(string strXPath)
		{
			try
			{
				return m_xDocData.SelectSingleNode(strXPath);
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public XmlElement CreateElement(string strXmlElement)
		{
			try
			{
				return m_xDocData.CreateElement(strXmlElement);
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		internal void Decrypt()
		{
			InternalDecrypt(m_xDocData);
		}
		protected static void InternalDecrypt(XmlDocument xmlDoc)
		{
			using ( new FunctionTimer() )
			{
				try
				{        
					XmlElement TorreZaXmlData = xmlDoc.GetElementsByTagName("EncryptedData")[0] as XmlElement;

					if (TorreZaXmlData == null)
					{
						return;
					}
					PasswordDeriveBytes pdb = new PasswordDeriveBytes(PasswordMgr.GetPassword(PasswordMgr.PASSWORD_ID.TorreZa), m_KT_Salt);  
				
					RijndaelManaged aesAlg = new RijndaelManaged();   // 256 bit encryption
					aesAlg.Key = pdb.GetBytes(aesAlg.KeySize / 8);   // 256 bit key = 32 bytes
					aesAlg.IV = pdb.GetBytes(aesAlg.BlockSize / 8);  // 128 bit IV  = 16  bytes
							
					EncryptedData ed = new EncryptedData();
					ed.LoadXml(TorreZaXmlData);   

					// Decrypt the specified EncryptedData object and returns
					// the unencrypted data as a byte array.
					EncryptedXml exml = new EncryptedXml();
					byte[] rgbOutput = exml.DecryptData(ed, aesAlg);
	
					// Replace the encrypted element with decrypted value in TorreZaXmlData.
					exml.ReplaceData(TorreZaXmlData, rgbOutput);           

					aesAlg.Clear();
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		internal void Encrypt()
		{
			InternalEncrypt(m_xDocData, m_strRootElement);
		}
		protected static void InternalEncrypt(XmlDocument xmlDoc, string strRootElement)
		{
			using ( new FunctionTimer() )
			{
				try
				{
					XmlElement TorreZaXmlData = xmlDoc.GetElementsByTagName(strRootElement)[0] as XmlElement;

					if (TorreZaXmlData == null)
					{
						return;
					}

					PasswordDeriveBytes pdb = new PasswordDeriveBytes(PasswordMgr.GetPassword(PasswordMgr.PASSWORD_ID.TorreZa), m_KT_Salt);  
				
					RijndaelManaged aesAlg = new RijndaelManaged();   // 256 bit encryption
					aesAlg.Key = pdb.GetBytes(aesAlg.KeySize / 8);   // 256 bit key = 32 bytes
					aesAlg.GenerateIV();  // fresh 128 bit IV per document; EncryptData stores it ahead of the cipher text, where Decrypt reads it
					 
					EncryptedXml exml = new EncryptedXml();
					byte[] rgbOutput = exml.EncryptData(TorreZaXmlData, aesAlg, false);
					EncryptedData ed = new EncryptedData();

					ed.Type = EncryptedXml.XmlEncElementUrl;
					ed.EncryptionMethod = new EncryptionMethod(EncryptedXml.XmlEncAES128Url);
					ed.KeyInfo = new KeyInfo();
					KeyInfoName kin = new KeyInfoName();
					kin.Value = "TorreZaXmlData";
					ed.KeyInfo.AddClause(kin);

					// Replace TorreZaXmlData with encrypted data
					ed.CipherData.CipherValue = rgbOutput;
					EncryptedXml.ReplaceElement(TorreZaXmlData, ed, false);

					aesAlg.Clear();
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		////////////////////////////////////////////////////////////
		///  SetSchemaInformation
		///  Loads the schema for valid XML. It is important to
		///  load the schema into the XML document so the schema
		///  can be automatically validated when the Validate()
		///  method is called.
		////////////////////////////////////////////////////////////
		internal void SetSchemaInformation(string strSchemaFilePath)
		{
			using ( new FunctionTimer(strSchemaFilePath) )
			{
				try
				{
					if(m_bLoaded && !m_bSchemaLoaded)
					{ 
						int nLastIndex = strSchemaFilePath.LastIndexOf('\\');
						if( nLastIndex > -1)
						{
							string strBeforeLastIndex = strSchemaFilePath.Substring(0,nLastIndex+1);
							string strCommonSchemaFilePath = strBeforeLastIndex + "Galdalin.TorreZa.CommonSchema.xsd";

							// Read the common schema document
							XmlDocument xmlDoc1 = new XmlDocument();
							xmlDoc1.XmlResolver = null;
							xmlDoc1.Load(strCommonSchemaFilePath);
							InternalDecrypt(xmlDoc1);
							MemoryStream memStream1 = new MemoryStream();
							xmlDoc1.Save(memStream1);
							memStream1.Flush();                    // Always use flush since memory streams are buffered
							memStream1.Position = 0;               // reset start of Stream

							// Read the schema for the document to be read, such as TitleSchema
							XmlDocument xmlDoc2 = new XmlDocument();
							xmlDoc2.XmlResolver = null;
							xmlDoc2.Load(strSchemaFilePath);
							InternalDecrypt(xmlDoc2);
							MemoryStream memStream2 = new MemoryStream();
							xmlDoc2.Save(memStream2);
							memStream2.Flush();                    // Always use flush since memory streams are buffered
							memStream2.Position = 0;               // reset start of Stream
                                
							if(m_eventHandler == null)
							{ 
								m_eventHandler = new ValidationEventHandler(this.SchemaValidationEventHandler);
							}                
							// Read the schemas
							XmlSchema xmlSchema1 = XmlSchema.Read(memStream1, m_eventHandler);
							XmlSchema xmlSchema2 = XmlSchema.Read(memStream2, m_eventHandler);

							// The namespace of the document to be loaded with the schema for validation
							// must match the TargetNamespace of the schema.
							XmlSchemaSet xmlSS = new XmlSchemaSet();
							xmlSS.Add(xmlSchema1);
							xmlSS.Add(xmlSchema2);                        
							m_xDocData.Schemas = xmlSS;

							m_bSchemaLoaded = true;

							// Clean up memory streams
							memStream1.Close();
							memStream2.Close();
						}                                         
					}                                		                    
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}			
		}

		////////////////////////////////////////////////////////////
		///  XmlValidation
		///  The validation is initiated via a call to the Validate
		///  method of the XmlDocument class against the loaded
		///  schema set. The event handler receives the results
		///  of the schema validation.
		////////////////////////////////////////////////////////////
		internal void XmlValidation()
		{
			using ( new FunctionTimer() )
			{
				try
				{
					if(m_bSchemaLoaded)
					{  
						m_eXMLDocumentValid = XmlValidationResult.Valid;
						if(m_eventHandler == null)
						{
							m_eventHandler = new ValidationEventHandler(this.SchemaValidationEventHandler);
						}                
						m_xDocData.Validate(m_eventHandler);
					}
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		////////////////////////////////////////////////////////////
		///  SchemaValidationEventHandler
		///  This method is called during the validation of
		///  an XML document against a schema. It is an optional
		///  method that is used to capture the results of the
		///  validation.
		///  
		///  Important: It is critical to check all errors that
		///  are encountered during validation. The validation
		///  engine will not stop validating an XML file if an error
		///  is encountered.  Therefore, all errors encountered are
		///  important, not just the last error.
		////////////////////////////////////////////////////////////
		private void SchemaValidationEventHandler(object sender, ValidationEventArgs e)
		{
			switch (e.Severity)
			{
				case XmlSeverityType.Error:
					m_strXmlValidationLastMessage = "XML Error: " + e.Message;
					GaldalinTrace.WriteLine(m_strXmlValidationLastMessage);
					m_eXMLDocumentValid = XmlValidationResult.Error;
					break;
				case XmlSeverityType.Warning:
					m_strXmlValidationLastMessage = "XML Warning: " + e.Message;
					GaldalinTrace.WriteLine(m_strXmlValidationLastMessage);
					if(m_eXMLDocumentValid != XmlValidationResult.Error)
					{
						m_eXMLDocumentValid = XmlValidationResult.Warning;
					}
					break;
			}
		}

	}
}
