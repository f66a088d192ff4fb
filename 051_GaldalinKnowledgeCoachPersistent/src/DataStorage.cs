/*
 * Wraps the persistent binder data store, which is reached through
 * Factory.GetPersistentBinderDataStore(). Most methods turn the binder's string ID into a Guid,
 * forward the call, and then handle a failure in one of three ways: log it through GaldalinTrace
 * and return a default, log it and rethrow, or let it reach the caller. The largest path is
 * SaveBinder. It loads a binder template XML file, saves the binder row, and then, for each
 * Workpaper element, builds a ROOT/Binder/Workpaper document with GetWorkpaperXML and
 * GetSerializedInsertAndUpdateForDB and hands it to SaveWorkpaperData with three attribute
 * strings. GetBinderType classifies a binder from the content-library types of its titles, and
 * CheckKCAdminAndBinDatabaseVersion compares the executing assembly's version with each database's
 * recorded version.
 */
namespace Galdalin.KnowledgeCoach.PersistentBDS
{
	using System;
	using System.Collections.Generic;
    using System.Reflection;
	using System.Xml;
    using System.Xml.Linq;
	using Galdalin.CommonLibrary.Tracing;
	using Galdalin.KnowledgeCoach.ContentLibrary;
	using Galdalin.KnowledgeCoach.Interface;

	/// <summary>
	/// Has only static members apart from CheckKCAdminAndBinDatabaseVersion, which needs an
	/// instance. It keeps no state of its own, so the order of calls matters only where the data
	/// store requires it, as SaveBinder does by saving the binder before its workpapers.
	/// </summary>
	public class DataStorage
	{
		#region- used by integration
		/// <summary>
		/// Returns Unknown when the binder has no titles, when no title is a standard or public
		/// binder, or when any lookup throws, because the exception is logged and the method falls
		/// through to the final return.
		/// </summary>
		public static BinderType GetBinderType(IBinderInfo binderInfo)
		{
			try
			{
				// GetBinderTitles already returns an empty list for a null binder or a failed
				// query, so the loop simply runs zero times and the result is Unknown.
				var titleIDList = GetBinderTitles(binderInfo);
				BaseTitleVersionData titleVersionData = null;
				bool isPublicBinder = false;
				bool isWizardBinder = false;
				BinderType binderType = BinderType.Unknown;

				// Each title only sets flags and never clears them, so the order of titles does
				// not matter. A Standard_Binder title sets the wizard flag and a Public_Binder
				// title sets the public flag, and other types are ignored.
				foreach (string titleID in titleIDList)
				{
					titleVersionData = ContentLibrary.GetTitleVersion(titleID);

					if (titleVersionData.Type == TitleType.Standard_Binder)
						isWizardBinder = true;
					else if (titleVersionData.Type == TitleType.Public_Binder)
						isPublicBinder = true;
				}

				// The two flags map to four results: both set gives Private, only wizard gives
				// Independent, only public gives Public, and neither gives Unknown. For example,
				// titles typed Standard_Binder and Public_Binder give Private, while two
				// Standard_Binder titles give Independent.
				if (isWizardBinder && isPublicBinder)
					binderType = BinderType.Private;
				else if (isWizardBinder && !isPublicBinder)
					binderType = BinderType.Independent;
				else if (!isWizardBinder && isPublicBinder)
					binderType = BinderType.Public;
				else if (!isWizardBinder && !isPublicBinder)
					binderType = BinderType.Unknown;
				
				return binderType;
			}
			catch (Exception ex)
			{
				// An exception from a title lookup, including a null title version being
				// dereferenced, ends the loop early and yields Unknown rather than a partial
				// classification.
				GaldalinTrace.WriteException(ex);
			}
			return BinderType.Unknown;
		}

		/// <summary>
		///		Copying Binder and all related attributes
		/// </summary>
		/// <param name="sourceBinderInfo">
		///		Binder from where the data is copied
		/// </param>
		/// <param name="targetBinderInfo">
		///		Binder into which the data is copied
		/// </param>
		public static void CopyBinder(IBinderInfo sourceBinderInfo, IBinderInfo targetBinderInfo)
		{
			// The copy is a single store call. If either binder is null nothing happens, and a
			// malformed ID or a store failure is only logged, so the caller gets no signal that
			// the copy did not take place.
			try
			{
				if (sourceBinderInfo != null && targetBinderInfo != null)
				{
					Guid? sourceBinderGuid = null;
					Guid? targetBinderGuid = null;

					if (sourceBinderInfo != null)
						sourceBinderGuid = new Guid(sourceBinderInfo.ID);

					if (targetBinderInfo != null)
						targetBinderGuid = new Guid(targetBinderInfo.ID);

					// Both GUIDs are built before the call, so a bad ID in either binder stops the
					// copy before the store is touched.
					Factory.GetPersistentBinderDataStore().CopyBinder(sourceBinderGuid, targetBinderGuid);
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}
        /// <summary>
        /// Save Workpaper's data for a given binder
        /// </summary>
        /// <param name="workPaperInstanceID"></param>
        /// <param name="diagnosticData"></param>
        public static void SaveWorkpaperData(IBinderInfo binderInfo, Guid workPaperInstanceID, XmlElement workPaperRoot,
                                             string diagnosticData, string workpaperOtherInfo,
                                             string wpRefInfo, bool wpHasCERights)
        {
            // Saves four separate pieces in a fixed order: the workpaper XML first, then the
            // diagnostics, other-info and reference strings. Only a failure in the XML save
            // reaches the caller, because the three Update methods log and swallow their own
            // exceptions.
            try
            {
                // When any of the three required inputs is missing, all four saves are skipped
                // without a trace. SaveBinder relies on this when GetWorkpaperXML has returned
                // null.
                if (binderInfo != null && workPaperInstanceID != Guid.Empty && workPaperRoot != null)
                {
                    // Calls the overload that takes the XML root; overload resolution picks it
                    // because the argument list here is (IBinderInfo, XmlElement, bool).
                    SaveWorkpaperData(binderInfo, workPaperRoot, wpHasCERights);                    
                    UpdateWorkpaperDiagnosticsData(binderInfo, workPaperInstanceID, diagnosticData, wpHasCERights);
                    UpdateWorkpaperOtherInfo(binderInfo, workPaperInstanceID, workpaperOtherInfo, wpHasCERights);
                    UpdateWorkpaperReferenceInfo(binderInfo, workPaperInstanceID, wpRefInfo, wpHasCERights);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Rethrows after logging, so SaveBinder's loop stops at the first workpaper whose
                // XML could not be saved.
                throw;
            }
        }

        /// <summary>
		/// Save Binder (its properties) to Database
		/// </summary>
		/// <param name="binderInfo"></param>
        public static void SaveBinderData(IBinderInfo binderInfo)
        {
            // Skips a null binder or one with an empty ID; a non-GUID ID throws a FormatException
            // from new Guid, which is logged and swallowed like any store error.
            try
            {
                if (binderInfo != null && !string.IsNullOrEmpty(binderInfo.ID))
                {
                    Guid? binderGuid = new Guid(binderInfo.ID);

                    Factory.GetPersistentBinderDataStore().SaveBinderData(binderGuid);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Save Binder 
        /// </summary>
        /// <param name="binderInfo"></param>
        /// <param name="binderTemplatePath"></param>
        public static void SaveBinder(IBinderInfo binderInfo, string binderTemplatePath, out bool doesContainOlderFormat)
        {
            // The out flag is set before the try so the caller still has a defined value when an
            // exception is rethrown.
            doesContainOlderFormat = false;
            try
            {
                XmlDocument binderTemplateInXML = new XmlDocument();
                // With the resolver set to null, Load does not fetch any external DTD or entity
                // referenced by the template file.
                binderTemplateInXML.XmlResolver = null;
                string strWorkpaperInstanceId = string.Empty;
                string strBinderInfo = string.Empty;
                Guid workpaperInstanceID = Guid.Empty;

                // Load throws for a missing file or malformed XML, and the catch below logs and
                // rethrows it, so nothing is saved in that case.
                binderTemplateInXML.Load(binderTemplatePath); //Loading the XML

                // This only stamps the binder GUID onto the in-memory root, and the loaded
                // template file itself is not written back here.
                binderTemplateInXML.DocumentElement.SetAttribute("KCBinderGuid", binderInfo.ID);
                strBinderInfo = binderTemplateInXML.DocumentElement.GetAttribute("BinderInformation");

              if (binderInfo != null)
              {
                  // The binder row is saved before any workpaper, so workpaper rows are written
                  // for a binder that has already been saved. The store is called directly, so a
                  // failed binder save stops the import (SaveBinderData only logs it).
                  if (!string.IsNullOrEmpty(binderInfo.ID))
                      Factory.GetPersistentBinderDataStore().SaveBinderData(new Guid(binderInfo.ID));
                  
                  // SelectNodes with a bare name matches only direct Workpaper children of the
                  // root element; Workpaper elements nested deeper are not saved.
                  XmlNodeList workpaperElements = binderTemplateInXML.DocumentElement.SelectNodes("Workpaper");

                  foreach (XmlElement workpaperElement in workpaperElements)
                  {
                      // The flag is true after the loop when any workpaper was in the older
                      // format. With no Workpaper elements it stays false.
                      bool wpOlderFormat;
                      // Rebuilds each template Workpaper element into the nested shape the store
                      // expects, and also reports the workpaper's instance GUID and whether it
                      // carried old-format content types.
                      XmlNode workpaperNode = GetWorkpaperXML(binderInfo, workpaperElement, out strWorkpaperInstanceId, out wpOlderFormat);
                      doesContainOlderFormat |= wpOlderFormat;
                      // A Workpaper element without a WorkpaperGuid attribute gives an empty
                      // string here, and new Guid("") throws. SaveBinder then rethrows, and
                      // workpapers after that one are not saved.
                      workpaperInstanceID = new Guid(strWorkpaperInstanceId);

                      // The diagnostics, other-info and reference strings come straight from
                      // attributes of the template element. Rights are always passed as true for
                      // an import.
                      SaveWorkpaperData(binderInfo, workpaperInstanceID, workpaperNode as XmlElement,
                          GetWorkpaperDiagnosticsXML(workpaperElement), GetWorkpaperOtherInfoXML(workpaperElement),
                          GetWorkpaperReferenceInfoXML(workpaperElement), true);
                  }
              }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Rethrows after logging so the caller learns the import failed; any workpapers
                // saved before the failure stay saved.
                throw;
            }
        }

        /// <summary>
		/// Delete all Objects related to Binder from Database
		/// </summary>
		/// <param name="binderInfo"></param>
		public static void DeleteBinderData(IBinderInfo binderInfo)
		{
            // A null binder is skipped, while a malformed ID or a store error is logged and not
            // rethrown.
            try
            {
                if (binderInfo != null)
                {
                    Factory.GetPersistentBinderDataStore().DeleteBinderData(new Guid(binderInfo.ID));
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This Method returns Serialized Diagnostic Info XML from workpaper element 
        /// </summary>
        /// <param name="workPaperElement"></param>
        /// <returns></returns>
        private static string GetWorkpaperDiagnosticsXML(XmlElement workPaperElement)
        {
            // GetAttribute returns an empty string when the attribute is absent, so a workpaper
            // without diagnostics is saved with an empty string rather than null.
            return workPaperElement.GetAttribute("WorkpaperDiagnosticsInfo");
        }
        /// <summary>
        /// This Method returns Serialized Reference Info XML from workpaper element 
        /// </summary>
        /// <param name="workPaperElement"></param>
        /// <returns></returns>
        private static string GetWorkpaperReferenceInfoXML(XmlElement workPaperElement)
        {
            // Same empty-string behaviour for a missing WorkpaperReferencesInfo attribute.
            // GetWorkpaperXML also copies this attribute onto the rebuilt Workpaper element.
            return workPaperElement.GetAttribute("WorkpaperReferencesInfo");
        }

        /// <summary>
        /// Reads the WorkpaperOtherInfo attribute, giving an empty string when it is absent.
        /// </summary>
        private static string GetWorkpaperOtherInfoXML(XmlElement workPaperElement)
        {
            return workPaperElement.GetAttribute("WorkpaperOtherInfo");
        }

        /// <summary>
        /// Builds a new document shaped ROOT &gt; Binder &gt; Workpaper &gt; (InsertOrUpdate,
        /// Delete). Returns null on any exception, with the out values holding whatever was set
        /// before the failure.
        /// </summary>
        private static XmlNode GetWorkpaperXML(IBinderInfo binderInfo, XmlElement workpaperElement, out string strWorkapaperInstanceId, out bool doesContainOldFormat)
        {
            strWorkapaperInstanceId = string.Empty;
            doesContainOldFormat = false;
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                XmlElement workpaperContentTypeElement = null;
                // All elements are created from one XmlDocument because XmlNode.AppendChild
                // rejects nodes owned by a different document. This is also why xmldoc is passed
                // down to GetSerializedInsertAndUpdateForDB.
                XmlElement rootElement = xmldoc.CreateElement("ROOT");
                XmlElement binderElement = xmldoc.CreateElement("Binder");
                XmlElement workpaperElementNode = xmldoc.CreateElement("Workpaper");
                XmlElement insertOrUpdateElement = xmldoc.CreateElement("InsertOrUpdate");
                XmlElement deleteElement = xmldoc.CreateElement("Delete");

                // The raw GUID text is reported to the caller unchanged, while the copy written
                // into the XML is uppercased on the next lines.
                strWorkapaperInstanceId = workpaperElement.GetAttribute("WorkpaperGuid");
                binderElement.SetAttribute("KCBinderGuid", binderInfo.ID);

                workpaperElementNode.SetAttribute("KCBinderGuid", binderInfo.ID);
                // The binder GUID is written as given here, while
                // GetSerializedInsertAndUpdateForDB uppercases it on child rows. The Workpaper
                // element's binder GUID keeps the case of binderInfo.ID.
                workpaperElementNode.SetAttribute("WorkpaperGuid", strWorkapaperInstanceId.ToUpper());
                workpaperElementNode.SetAttribute("TitleVersionID", workpaperElement.GetAttribute("TitleVersionID"));
                workpaperElementNode.SetAttribute("AssociationTypeID", workpaperElement.GetAttribute("AssociationTypeID"));
                workpaperElementNode.SetAttribute("AssociationName", workpaperElement.GetAttribute("AssociationName"));
                workpaperElementNode.SetAttribute("WorkpaperDefinitionID", workpaperElement.GetAttribute("WorkpaperDefinitionID"));
                workpaperElementNode.SetAttribute("NotificationDataChangeFlg", workpaperElement.GetAttribute("NotificationDataChangeFlg"));
                workpaperElementNode.SetAttribute("WorkpaperState", workpaperElement.GetAttribute("WorkpaperState"));
          
                workpaperElementNode.SetAttribute("WorkpaperReferencesInfo", workpaperElement.GetAttribute("WorkpaperReferencesInfo"));

                // Each WorkpaperContentType child is converted into a flat insert-or-update row
                // set. A child without ContentTypeIntID yields null and is left out.
                XmlNodeList workpaperContentTypeElements = workpaperElement.SelectNodes("WorkpaperContentType");
                if (workpaperContentTypeElements != null)
                {
                    foreach (XmlNode workpaperContentType in workpaperContentTypeElements)
                    {
                        workpaperContentTypeElement = GetSerializedInsertAndUpdateForDB(binderInfo.ID, strWorkapaperInstanceId, xmldoc, workpaperContentType as XmlElement);
                        if (workpaperContentTypeElement != null)
                        {
                            insertOrUpdateElement.AppendChild(workpaperContentTypeElement);
                            // The old-format flag becomes true as soon as one content type is
                            // appended. For example, a workpaper with two WorkpaperContentType
                            // children, only one of which has ContentTypeIntID, appends one row
                            // set and sets the flag.
                            doesContainOldFormat = true;
                        }
                    }
                }

                // The Delete element is always appended empty, so this rebuild only asks for
                // inserts and updates.
                workpaperElementNode.AppendChild(insertOrUpdateElement);
                workpaperElementNode.AppendChild(deleteElement);

                binderElement.AppendChild(workpaperElementNode);
                rootElement.AppendChild(binderElement);

                // Returns the ROOT element rather than the document. SaveBinder casts it to
                // XmlElement and passes it to SaveWorkpaperData.
                return rootElement;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // A null return makes SaveWorkpaperData skip this workpaper because of its null check,
            // so a failed rebuild is logged but does not stop SaveBinder.
            return null;
        }

        /// <summary>
        /// Flattens one template content type into a WorkpaperContentType element. It nests
        /// WorkpaperContentObject children, each holding WorkpaperContentObjectProperty children,
        /// and every level repeats the binder GUID, workpaper GUID, content type ID and container
        /// ID so each row carries its full key.
        /// </summary>
        private static XmlElement GetSerializedInsertAndUpdateForDB(string strBinderID, string strWorkpaperID, XmlDocument xmlDocument, XmlElement contentTypeElement)
        {
            try
            {
                XmlElement insertOrUpdateContentTypeNode = null;
                string strContentItemID = string.Empty;
                string strContainerCharID = string.Empty;
                string strContentTypeInfomation = string.Empty;
                string strParentContentObjectName = string.Empty;
                string strContentObjectName = string.Empty;
                string strPreceedingContentObjectName = string.Empty;
                string strWorkpaperContentObjectProperty = string.Empty;
                string strStrKey = string.Empty;
                string strStrValue = string.Empty;
                string strAnswerList = string.Empty;
                XmlElement insertOrUpdateContentObject = null;
                XmlNodeList contentObjectElements = null;

                XmlNodeList odContentObjectProperties = null;

                // A missing attribute reads as an empty string, and an empty ContentTypeIntID is
                // the only thing that makes this method return null without an error.
                strContentItemID = contentTypeElement.GetAttribute("ContentTypeIntID");
                strContainerCharID = contentTypeElement.GetAttribute("ContainerCharID");
                strContentTypeInfomation = contentTypeElement.GetAttribute("ContentTypeInfomation");

                if (!string.IsNullOrEmpty(strContentItemID))
                {
                    // Created in the caller's document so the caller can append it under
                    // InsertOrUpdate.
                    insertOrUpdateContentTypeNode = xmlDocument.CreateElement("WorkpaperContentType");
                    insertOrUpdateContentTypeNode.SetAttribute("KCBinderGuid", strBinderID.ToUpper());
                    insertOrUpdateContentTypeNode.SetAttribute("WorkpaperGuid", strWorkpaperID.ToUpper());
                    insertOrUpdateContentTypeNode.SetAttribute("ContentTypeIntID", strContentItemID);
                    insertOrUpdateContentTypeNode.SetAttribute("ContentTypeInfomation", strContentTypeInfomation);
                    insertOrUpdateContentTypeNode.SetAttribute("ContainerCharID", strContainerCharID);

                    // A content type without WorkpaperContentObject children is still returned,
                    // with only its own attributes.
                    contentObjectElements = contentTypeElement.SelectNodes("WorkpaperContentObject");
                    if (contentObjectElements != null && contentObjectElements.Count > 0)
                    {
                        foreach (XmlElement contentObjectElement in contentObjectElements)
                        {
                            strContentObjectName = contentObjectElement.GetAttribute("ContentObjectName");
                            strParentContentObjectName = contentObjectElement.GetAttribute("ParentContentObjectName");
                            strPreceedingContentObjectName = contentObjectElement.GetAttribute("PreceedingContentObjectName");

                            // The object row keeps ContentObjectName exactly as read, while its
                            // property rows below store it uppercased. For example, "Cell1"
                            // appears as "Cell1" on the object and "CELL1" on its properties.
                            insertOrUpdateContentObject = xmlDocument.CreateElement("WorkpaperContentObject");
                            insertOrUpdateContentObject.SetAttribute("KCBinderGuid", strBinderID.ToUpper());
                            insertOrUpdateContentObject.SetAttribute("WorkpaperGuid", strWorkpaperID.ToUpper());
                            insertOrUpdateContentObject.SetAttribute("ContentTypeIntID", strContentItemID);
                            insertOrUpdateContentObject.SetAttribute("ContainerCharID", strContainerCharID);

                            insertOrUpdateContentObject.SetAttribute("ContentObjectName", strContentObjectName);
                            insertOrUpdateContentObject.SetAttribute("ParentContentObjectName", strParentContentObjectName);
                            insertOrUpdateContentObject.SetAttribute("PreceedingContentObjectName", strPreceedingContentObjectName);

                            // Each property copies StrKey, StrValue and AnswerListInfo as read,
                            // with an empty string for any that is missing.
                            odContentObjectProperties = contentObjectElement.SelectNodes("WorkpaperContentObjectProperty");
                            if (odContentObjectProperties != null && odContentObjectProperties.Count > 0)
                            {
                                foreach (XmlElement odContentObjectProperty in odContentObjectProperties)
                                {
                                    XmlElement odContentObjectPropertiesNode = xmlDocument.CreateElement("WorkpaperContentObjectProperty");
                                    strStrKey = odContentObjectProperty.GetAttribute("StrKey");
                                    strStrValue = odContentObjectProperty.GetAttribute("StrValue");
                                    strAnswerList = odContentObjectProperty.GetAttribute("AnswerListInfo");
                                    odContentObjectPropertiesNode.SetAttribute("KCBinderGuid", strBinderID.ToUpper());
                                    // Only property rows trim the workpaper GUID before
                                    // uppercasing it. Content type and object rows uppercase it
                                    // without trimming.
                                    odContentObjectPropertiesNode.SetAttribute("WorkpaperGuid", strWorkpaperID.Trim().ToUpper());
                                    odContentObjectPropertiesNode.SetAttribute("ContentTypeIntID", strContentItemID);
                                    odContentObjectPropertiesNode.SetAttribute("ContainerCharID", strContainerCharID);
                                    odContentObjectPropertiesNode.SetAttribute("ContentObjectName", strContentObjectName.ToUpper());
                                    odContentObjectPropertiesNode.SetAttribute("StrKey", strStrKey);
                                    odContentObjectPropertiesNode.SetAttribute("StrValue", strStrValue);
                                    odContentObjectPropertiesNode.SetAttribute("AnswerListInfo", strAnswerList);
                                    insertOrUpdateContentObject.AppendChild(odContentObjectPropertiesNode);
                                }
                            }
                            // The object is appended after all of its properties have been added,
                            // so it goes in complete even when it has none.
                            insertOrUpdateContentTypeNode.AppendChild(insertOrUpdateContentObject);
                        }
                    }
                }
                // Null here means the content type had no ContentTypeIntID. The catch path below
                // also returns null after logging.
                return insertOrUpdateContentTypeNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        #region- overloaded methods
        /// <summary>
        /// Save Workpaper's data for a given binder and label
        /// </summary>
        /// <param name="binderData"></param>
        /// <param name="wpHasCERights"></param>
        public static void SaveWorkpaperData(IBinderInfo binderInfo, XmlElement binderData, bool wpHasCERights)
        {
            // Converts the DOM element into LINQ to XML because the store takes an XElement, and
            // rethrows any failure after logging it.
            try
            {
                XDocument newBinderData = new XDocument();
                // Closing the writer flushes it, and only after that does newBinderData.Root hold
                // the copied element; reading Root before Close could see an incomplete tree.
                XmlWriter writer = newBinderData.CreateWriter();
                binderData.WriteTo(writer);
                writer.Close();
                Factory.GetPersistentBinderDataStore().SaveWorkpaperData(new Guid(binderInfo.ID), newBinderData.Root, wpHasCERights);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
		/// <summary>
		/// Delete Workpaper data for given Binder GUID and Workpaper GUID
		/// </summary>
		/// <param name="binderInfo"></param>
		/// <param name="workpaperInstanceID"></param>
		public static void DeleteWorkpaperData(IBinderInfo binderInfo, Guid workpaperInstanceID)
		{
            // Does nothing for a null binder; a malformed ID or a store error is logged and
            // swallowed.
            try
            {
                Guid? binderGuid = null;

                if (binderInfo != null)
                {
                    binderGuid = new Guid(binderInfo.ID);

                    Factory.GetPersistentBinderDataStore().DeleteWorkpaperData(binderGuid, workpaperInstanceID);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
		}
		#endregion

		#region Get Open Binder 
		/// <summary>
		/// Returns null for a null binder. A failure is logged and then rethrown with throw ex,
		/// which starts the exception's stack trace at this method.
		/// </summary>
		public static XElement GetBinderData(IBinderInfo binderInfo)
		{
            try
            {
                if (binderInfo != null)
                {
                    Guid? binderGuid = new Guid(binderInfo.ID);

                    return Factory.GetPersistentBinderDataStore().GetBinderData(binderGuid);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
            return null;
		}

		/// <summary>
		/// Returns an empty string both for a null binder and for any failure, so callers cannot
		/// tell those apart from an empty result.
		/// </summary>
		public static string GetBinderDataInFile(IBinderInfo binderInfo)
		{
			try
			{
				if (binderInfo != null)
				{
					Guid? binderGuid = new Guid(binderInfo.ID);

                    return Factory.GetPersistentBinderDataStore().GetBinderDataInFile(binderGuid);
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}

			return string.Empty;
		}
		#endregion Get Open Binder

		#region Workpaper Data Query 
        /// <summary>
        /// Get Workpaper data 
        /// </summary>
        /// <param name="binderInfo"></param>
        /// <param name="workPaperInstanceID"></param>
        public static XElement GetWorkpaperData(IBinderInfo binderInfo, Guid workPaperInstanceID)
		{
            // Returns null for a null binder or any failure. The GUID is parsed twice, once into
            // the local and once in the call, and both parses accept the same input.
            try
            {
                if (binderInfo != null)
                {
                    Guid binderGuid = new Guid(binderInfo.ID);

                    return Factory.GetPersistentBinderDataStore().GetWorkpaperData(new Guid(binderInfo.ID), workPaperInstanceID);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
		}

        /// <summary>
        /// Has no null check, so a null binderInfo raises a NullReferenceException that is caught
        /// and turned into an empty string, like any store failure.
        /// </summary>
        public static string GetDiagnosticsData(IBinderInfo binderInfo, Guid workPaperInstanceID)
        {
            try
            {
                Guid? binderGuid = new Guid(binderInfo.ID);
                return Factory.GetPersistentBinderDataStore().GetWorkpaperDiagnosticsInfo(binderGuid, workPaperInstanceID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Same contract as GetDiagnosticsData: an empty string on a null binder, a bad ID or a
        /// store error.
        /// </summary>
        public static string GetWorkpaperOtherInfo(IBinderInfo binderInfo, Guid workPaperInstanceID)
        {
            try
            {
                Guid? binderGuid = new Guid(binderInfo.ID);
                return Factory.GetPersistentBinderDataStore().GetWorkpaperOtherInformation(binderGuid, workPaperInstanceID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Get All Workpaper's data for a given binder
        /// </summary>
        public static BaseWorkpaperDefinitionList GetWorkpapersForBinder(IBinderInfo binderInfo)
		{
            // Returns null for a null binder or any failure.
            try
            {
                if (binderInfo != null)
                {
                    Guid? binderGuid = new Guid(binderInfo.ID);

                    return Factory.GetPersistentBinderDataStore().GetWorkpapersForBinder(binderGuid);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
		}

        /// <summary>
        /// Passes the data source name and the bIsCFR flag through unchanged to the store's
        /// three-argument overload, with the same null-on-failure contract as the overload above.
        /// </summary>
        public static BaseWorkpaperDefinitionList GetWorkpapersForBinder(string dataSource, IBinderInfo binderInfo, bool bIsCFR)
        {
            try
            {
                if (binderInfo != null)
                {
                    Guid? binderGuid = new Guid(binderInfo.ID);

                    return Factory.GetPersistentBinderDataStore().GetWorkpapersForBinder(dataSource, binderGuid, bIsCFR);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Returns the store's definition for one workpaper, or null for a null binder or any
        /// failure.
        /// </summary>
        public static BaseWorkpaperDefinition GetWorkpaperInfo(IBinderInfo binderInfo, Guid workPaperInstanceID)
        {
            try
            {
                if (binderInfo != null)
                {
                    Guid? binderGuid = new Guid(binderInfo.ID);

                    return Factory.GetPersistentBinderDataStore().GetWorkpaper(binderGuid, workPaperInstanceID);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
		/// <summary>
		/// Takes the binder GUID directly and has no try block, so store exceptions reach the
		/// caller.
		/// </summary>
		public static List<Guid> GetWorkpaperInstanceIDsForBinder(Guid? bGuid)
		{
			return Factory.GetPersistentBinderDataStore().GetWorkpaperInstanceIDsForBinder(bGuid);
		}

		/// <summary>
		/// Like GetWorkpaperInstanceIDsForBinder, this passes the nullable GUID through and lets
		/// exceptions propagate.
		/// </summary>
		public static BaseKeyValuePairList GetWorkpaperTitleIDsForBinder(Guid? bGuid)
		{
			return Factory.GetPersistentBinderDataStore().GetWorkpaperTitleIDsForBinder(bGuid);
		}

		#endregion Workpaper Data Query 

		#region - Utilities
        /// <summary>
        /// Returns an empty string when the binder is null, its ID is not a GUID, or the store
        /// throws.
        /// </summary>
        public static string GetKCWorkpaperGuid(IBinderInfo binderInfo, Guid workPaperInstanceID)
        {
            try
            {
                Guid binderGuid = new Guid(binderInfo.ID);

                return Factory.GetPersistentBinderDataStore().GetKCWorkpaperGuid(binderGuid, workPaperInstanceID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Never returns null: a null binder or a failure gives a new empty list, which
        /// GetBinderType relies on to reach Unknown.
        /// </summary>
        public static List<string> GetBinderTitles(IBinderInfo binderInfo)
        {
            try
            {
                if (binderInfo != null)
                {
                    Guid? binderGuid = new Guid(binderInfo.ID); ;

                    return Factory.GetPersistentBinderDataStore().GetTitlesForBinder(binderGuid);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return new List<string>();
        }
		#endregion

		#region- validating Binder session behavior
		/// <summary>
		/// Both binder IDs are parsed before the store is called, so a bad ID in either one
		/// prevents the copy. Failures are logged and not rethrown.
		/// </summary>
		public static void CopyWorkpaperData(IBinderInfo sourceBinderInfo, IBinderInfo targetBinderInfo, Guid sourceWorkpaperId, Guid targetWorkpaperId,
															string targetworkpaperAssociationName, string targetWorkpaperContainerCharID, string targetWorkpaperContentTypeInfo, bool isIndependentWorkpaper)
		{
            try
            {
                Guid? srcBinderIDGuid = new Guid(sourceBinderInfo.ID);
                Guid? destBinderIDGuid = new Guid(targetBinderInfo.ID);

                Factory.GetPersistentBinderDataStore().CopyWorkpaperData(srcBinderIDGuid, destBinderIDGuid, sourceWorkpaperId,
                                                                         targetWorkpaperId, targetworkpaperAssociationName,
                                                                         targetWorkpaperContainerCharID, targetWorkpaperContentTypeInfo, isIndependentWorkpaper);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
		}

		/// <summary>
		/// Skips the store when the ID is empty. There is no try block, so a null binderInfo, a
		/// non-GUID ID or a store error reaches the caller.
		/// </summary>
		public static void UpdateRollforwardSettings(IBinderInfo binderInfo, Guid workPaperGuid, int rfSettings, bool wpHasCERights)
		{
			if (!string.IsNullOrEmpty(binderInfo.ID))
			{
				Factory.GetPersistentBinderDataStore().UpdateRFSettings(new Guid(binderInfo.ID), workPaperGuid, rfSettings, wpHasCERights);
			}
		}
		/// <summary>
		/// Unlike UpdateRollforwardSettings, this has no empty-ID check. An empty ID makes new Guid
		/// throw, and the exception reaches the caller.
		/// </summary>
		public static void UpdateCopyPasteSettings(IBinderInfo binderInfo, Guid workPaperGuid, int copyPasteSettings, bool wpHasCERights)
		{
			Factory.GetPersistentBinderDataStore().UpdateCopyPasteSettings(new Guid(binderInfo.ID), workPaperGuid, copyPasteSettings, wpHasCERights);
		}

		/// <summary>
		/// Has no try block, so a bad ID or a store failure propagates to the caller.
		/// </summary>
		public static void UpdateWorkpaperAssociationInfo(IBinderInfo binderInfo, Guid workPaperGuid, string wpAssociationInfo, bool wpHasCERights)
		{
			Factory.GetPersistentBinderDataStore().UpdateWorkpaperAssociationInfo(new Guid(binderInfo.ID), workPaperGuid, wpAssociationInfo, wpHasCERights);
		}

		/// <summary>
		/// Exceptions are not caught here, so a bad ID surfaces to the caller instead of reading as
		/// false.
		/// </summary>
		public static bool IsDuplicateWorkpaperExists(IBinderInfo binderInfo)
		{
			return Factory.GetPersistentBinderDataStore().IsDuplicateWorkpaperExists(new Guid(binderInfo.ID));
		}

		/// <summary>
		/// The three element lists are handed to the store as given; exceptions propagate.
		/// </summary>
		public static void DeleteData(IBinderInfo binderInfo, List<XElement> collections, List<XElement> objects, List<XElement> properties)
		{
			Factory.GetPersistentBinderDataStore().DeleteData(new Guid(binderInfo.ID), collections, objects, properties);
		}

		/// <summary>
		/// Same pass-through pattern as the other setting updates, with no ID check and no
		/// exception handling.
		/// </summary>
		public static void UpdateWorkpaperSettings(IBinderInfo binderInfo, Guid workPaperGuid, int updateWorkpaperSettings, bool wpHasCERights)
		{
			Factory.GetPersistentBinderDataStore().UpdateWorkpaperSettings(new Guid(binderInfo.ID), workPaperGuid, updateWorkpaperSettings, wpHasCERights);
		}

		/// <summary>
		/// Has no try block, so a bad ID or a store failure propagates to the caller.
		/// </summary>
		public static void UpdateWorkpaperState(IBinderInfo binderInfo, Guid workPaperGuid, WorkpaperState workPaperState, bool wpHasCERights)
		{
			Factory.GetPersistentBinderDataStore().UpdateWorkpaperState(new Guid(binderInfo.ID), workPaperGuid, workPaperState, wpHasCERights);
		}

		/// <summary>
		/// The flag is a single character passed unchanged to the store.
		/// </summary>
		public static void UpdateNotificationDataChange(IBinderInfo binderInfo, Guid workPaperGuid, char notificationDataChangeFlag, bool wpHasCERights)
		{
			Factory.GetPersistentBinderDataStore().UpdateNotificationDataChange(new Guid(binderInfo.ID), workPaperGuid, notificationDataChangeFlag, wpHasCERights);
		}

		/// <summary>
		/// Skips an empty ID and logs and swallows other failures. A null binderInfo throws inside
		/// the try and is therefore also only logged.
		/// </summary>
		public static void UpdateWorkpaperTitleID(IBinderInfo binderInfo, Guid workPaperGuid, string titleID, bool wpHasCERights)
		{
            try
            {
                if (!string.IsNullOrEmpty(binderInfo.ID)) Factory.GetPersistentBinderDataStore().UpdateWorkpaperTitleID(new Guid(binderInfo.ID), workPaperGuid, titleID, wpHasCERights);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
		}

		/// <summary>
		/// Uses the same empty-ID guard and swallow-on-failure handling as UpdateWorkpaperTitleID.
		/// </summary>
		public static void UpdateWorkpaperReferenceTag(IBinderInfo binderInfo, Guid workpaperGuid, string newReferenceTag, bool wpHasCERights)
		{
            try
            {
                if (!string.IsNullOrEmpty(binderInfo.ID)) Factory.GetPersistentBinderDataStore().UpdateWorkpaperReferenceTag(new Guid(binderInfo.ID), workpaperGuid, newReferenceTag, wpHasCERights);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
		}

        /// <summary>
        /// Swallows failures, which is why a reference-info failure inside SaveWorkpaperData does
        /// not stop an import.
        /// </summary>
        public static void UpdateWorkpaperReferenceInfo(IBinderInfo binderInfo, Guid workPaperGuid, string wpReferenceInfo, bool wpHasCERights)
        {
            try
            {
                Factory.GetPersistentBinderDataStore().UpdateWorkpaperReferenceInfo(new Guid(binderInfo.ID), workPaperGuid, wpReferenceInfo, wpHasCERights);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Logs and swallows failures, so SaveWorkpaperData continues after a diagnostics save
        /// error.
        /// </summary>
        public static void UpdateWorkpaperDiagnosticsData(IBinderInfo binderInfo, Guid workPaperGuid, string wpDiagnosticsInfo, bool wpHasCERights)
        {
            try
            {
                Factory.GetPersistentBinderDataStore().UpdateWorkpaperDiagnosticsInfo(new Guid(binderInfo.ID), workPaperGuid, wpDiagnosticsInfo, wpHasCERights);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Logs and swallows failures the same way as the other two info updates called by
        /// SaveWorkpaperData.
        /// </summary>
        public static void UpdateWorkpaperOtherInfo(IBinderInfo binderInfo, Guid workPaperGuid, string wpOtherInfo, bool wpHasCERights)
        {
            try
            {
                Factory.GetPersistentBinderDataStore().UpdateWorkpaperOtherInfo(new Guid(binderInfo.ID), workPaperGuid, wpOtherInfo, wpHasCERights);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

		/// <summary>
		/// Any failure reads as false, so a store error looks the same as a workpaper that does not
		/// exist.
		/// </summary>
		public static bool IsWorkpaperExists(IBinderInfo binderInfo, Guid workpaperGuid)
		{
            try
            {
                return Factory.GetPersistentBinderDataStore().IsWorkpaperExists(new Guid(binderInfo.ID), workpaperGuid);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
		}

		/// <summary>
		/// Takes the binder ID as a raw string. A non-GUID string is logged and returns false.
		/// </summary>
		public static bool IsRollforwardBinder(string binderId)
		{
            try
            {
                return Factory.GetPersistentBinderDataStore().IsRollforwardBinder(new Guid(binderId));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
		}
		#endregion Validating Binder session behavior

        #region Check Database Version
        /// <summary>
        /// Returns false and fills the three database ref values for the first database whose
        /// version text differs from the assembly version. It returns true, leaving them untouched,
        /// when all versions match, the list is null or empty, or an exception is logged.
        /// </summary>
        public bool CheckKCAdminAndBinDatabaseVersion(ref string strAssemblyVersion, ref string strDatabaseType, ref string strDatabaseName, ref string strDatabaseVersion)
        {
            try
            {
                System.Reflection.Assembly asm = Assembly.GetExecutingAssembly();

                strAssemblyVersion = asm.GetName().Version.ToString();

                if (string.IsNullOrEmpty(strAssemblyVersion))
                {
                    strAssemblyVersion = string.Empty;
                }

                // Each entry carries its database type, name and version. The first mismatch found
                // in list order is the one reported.
                List<IDatabaseVersion> kCDatabases = Factory.GetPersistentBinderDataStore().GetKCAdminAndBinDatabaseVersions();
                if (kCDatabases != null)
                {
                    foreach (IDatabaseVersion kcDatabase in kCDatabases)
                    {
                        // A null database version becomes an empty string so the Trim in the
                        // comparison below does not throw; it then counts as a mismatch.
                        if (string.IsNullOrEmpty(kcDatabase.strDatabaseVersion))
                        {
                            kcDatabase.strDatabaseVersion = string.Empty;
                        }
                        if (strAssemblyVersion.Trim() != kcDatabase.strDatabaseVersion.Trim())
                        {
                            strDatabaseType = kcDatabase.strDatabaseType;
                            strDatabaseName = kcDatabase.strDatabaseName;
                            strDatabaseVersion = kcDatabase.strDatabaseVersion;

                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            // Also reached after a logged exception, so a failed version query reports the
            // versions as matching.
            return true;
        }
        #endregion

        #region Repair Risk Binder Data
		/// <summary>
		/// This function is called to repair a corrupted / damaged Binder
		/// </summary>
		public static void RepairRisk(IBinderInfo binderInfo)
        {
            // Forwards the binder to the store's repair; a bad ID or a store error is logged and
            // not rethrown.
            try
            {
                Factory.GetPersistentBinderDataStore().RepairRisk(new Guid(binderInfo.ID));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
		#endregion

        #region - Copy / Paste

        /// <summary>
        /// Both binder IDs are parsed inside the try, so a bad ID on either side is logged and the
        /// rename is skipped.
        /// </summary>
        public static void CopyPasteUpdateContentObjectName(IBinderInfo srcBinderInfo, IBinderInfo targetBinderInfo,
            Guid srcWorkPaperGuid, Guid targetWorkPaperGuid, string targetContainerCharID)
        {
            try
            {
                Factory.GetPersistentBinderDataStore().CopyPasteUpdateContentObjectName( new Guid(srcBinderInfo.ID), new Guid(targetBinderInfo.ID),
                    srcWorkPaperGuid, targetWorkPaperGuid, targetContainerCharID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        /// <summary>
        /// The workpaper GUID is nullable and passed through as given. Failures are logged and
        /// swallowed.
        /// </summary>
        public static void DeleteWorkpaperDataFromOtherTables(IBinderInfo binderInfo, Guid? workpaperGuid)
		{
			try
			{
				Factory.GetPersistentBinderDataStore().DeleteWorkpaperDataFromOtherTables(new Guid(binderInfo.ID), workpaperGuid);
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

        #region BSD - Web Data Access
        #region KCA.BSD.v3.4.0
        /// <summary>
        /// Takes the binder GUID as a string and forwards it unchanged. There is no try block, so
        /// store errors propagate.
        /// </summary>
        public static Dictionary<string, Double> GetSyncLastUpdatedDtTmForBinder(string binderGuid)
        {
            return Factory.GetPersistentBinderDataStore().GetSyncLastUpdatedDtTmForBinder(binderGuid);
        }

        /// <summary>
        /// Returns the store's value for one workpaper; exceptions propagate.
        /// </summary>
        public static Double GetSyncLastUpdatedDtTimeForWorkpaper(string binderGuid, string wpGuid)
        {
            return Factory.GetPersistentBinderDataStore().GetSyncLastUpdatedDtTimeForWorkpaper(binderGuid, wpGuid);
        }
        #endregion
        #region KCAServer v1.1.0.12
        /// <summary>
        /// This overload works by reference tag, title version and association name instead of a
        /// workpaper GUID, and returns the store's integer result unchanged.
        /// </summary>
        public static int UpdateRollforwardSettings(string binderGuid, string referenceTag, string titleVersionID, string associationName, int rfSettings)
        {
            return Factory.GetPersistentBinderDataStore().UpdateRollforwardSettings(binderGuid, referenceTag, titleVersionID, associationName, rfSettings);
        }
        /// <summary>
        /// Mirrors the setter above with the same key fields. The store's integer is returned
        /// without interpretation, and exceptions propagate.
        /// </summary>
        public static int GetRollforwardSettings(string binderGuid, string referenceTag, string titleVersionID, string associationName)
        {
            return Factory.GetPersistentBinderDataStore().GetRollforwardSettings(binderGuid, referenceTag, titleVersionID, associationName);
        }
        #endregion KCAServer v1.1.0.12
        #endregion
    }
	#endregion
}
