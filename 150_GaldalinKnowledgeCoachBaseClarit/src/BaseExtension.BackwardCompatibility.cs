using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Interface.GCClone;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
	public partial class BaseExtension : IKnowledgeCoachTitleExtension4, IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
	{
		/// <summary>
		/// Upgrades user-customized data saved by older versions of this title so it fits the
		/// current workpaper layout. It runs one pass over every matching customization container,
		/// then a separate merge on the KBA104 control-deficiency rows. Every change is made in
		/// place on the stored collections. Steps within a container run in the order written, and
		/// some of them read or write collections owned by other containers (KBA103, KBA106).
		/// </summary>
		protected virtual void SupportBackwardCompatibility()
		{
			try
			{
				IObjectCollection objectCollection = null;
				IObjectProperty objectProperty = null;
				IObjectCollection objectCollection2 = null;
				IObjectProperty objectProperty2 = null;
				IObjectProperty objectProperty3 = null;
				IObject @object = null;
				Galdalin.KnowledgeCoach.Interface.FlowInfo dataFlowInfo;
				// Only containers whose TitleID matches this title are touched, compared trimmed
				// and case-insensitively; containers for other titles are skipped untouched.
				foreach (Container current in BinderDataStore.UserCustomizeDataList)
				{
					if (current.TitleID.Trim().ToUpper() != TitleID.Trim().ToUpper())
					{
						continue;
					}
					objectCollection = null;
					// ContentList keys are looked up in upper case, which is why each name is
					// passed through Trim().ToUpper() before the lookup.
					if (current.ContentList.TryGetValue("findingsUserEntry".Trim().ToUpper(), out objectCollection) && objectCollection.ObjectList.Count > 0)
					{
						// Walks backwards so removing the current row does not shift the index of
						// rows not yet visited.
						for (int num = objectCollection.ObjectList.Count - 1; num >= 0; num--)
						{
							objectProperty = objectCollection.ObjectList[num].SearchCellsBasedOnKey("FindingType");
							if (objectProperty == null || string.IsNullOrEmpty(objectProperty.Value))
							{
								continue;
							}
							// This rename runs before the checks below, so a value changed here is
							// then compared again; "Substantive Matter" matches none of them and
							// the row is kept.
							if (objectProperty.Value.IsStringEqual("Significant Matter"))
							{
								objectProperty.Value = "Substantive Matter";
							}
							// "Other Matter" is folded into "Substantive Matter" as well, while
							// rows typed as either risk value are removed outright rather than
							// renamed. Rows with no FindingType cell or an empty value are left as
							// they are.
							if (objectProperty.Value.Trim().ToUpper() == "Other Matter".Trim().ToUpper())
							{
								objectProperty.Value = "Substantive Matter";
							}
							else if (objectProperty.Value.Trim().ToUpper() == "Financial Statement Level Risk".Trim().ToUpper() || objectProperty.Value.Trim().ToUpper() == "Specific Risk".Trim().ToUpper())
							{
								objectCollection.ObjectList.Remove(objectCollection.ObjectList[num]);
							}
						}
					}
					// Only the two listed risk-level values are blanked; any other RiskLevelType
					// value survives. SpecificRiskAuditarea, by contrast, is blanked whenever it
					// holds anything.
					if (current.ContentList.TryGetValue("SignificantMattersUserEntry".Trim().ToUpper(), out objectCollection))
					{
						for (int num2 = objectCollection.ObjectList.Count - 1; num2 >= 0; num2--)
						{
							objectProperty = objectCollection.ObjectList[num2].SearchCellsBasedOnKey("RiskLevelType");
							if (objectProperty != null && !string.IsNullOrEmpty(objectProperty.Value) && (objectProperty.Value.Trim().ToUpper() == "Financial Statement Risk".Trim().ToUpper() || objectProperty.Value.Trim().ToUpper() == "Assertion Level Risk".Trim().ToUpper()))
							{
								objectProperty.Value = string.Empty;
							}
							objectProperty = objectCollection.ObjectList[num2].SearchCellsBasedOnKey("SpecificRiskAuditarea");
							if (objectProperty != null && !string.IsNullOrEmpty(objectProperty.Value))
							{
								objectProperty.Value = string.Empty;
							}
						}
					}
					// Every row is removed from both risk-related control collections, so
					// afterwards they are empty whatever they held.
					if (current.ContentList.TryGetValue("RiskRelatedControls".Trim().ToUpper(), out objectCollection))
					{
						for (int num3 = objectCollection.ObjectList.Count - 1; num3 >= 0; num3--)
						{
							objectCollection.ObjectList.Remove(objectCollection.ObjectList[num3]);
						}
					}
					if (current.ContentList.TryGetValue("RiskRelatedControlsUserEntry".Trim().ToUpper(), out objectCollection))
					{
						for (int num4 = objectCollection.ObjectList.Count - 1; num4 >= 0; num4--)
						{
							objectCollection.ObjectList.Remove(objectCollection.ObjectList[num4]);
						}
					}
					// For each risk row, the source-data link is cleared. Each non-empty
					// workpaper-identified cell is then passed on for its KBA202 handling. The
					// assertion-level block below does the same for its own collection.
					if (current.ContentList.TryGetValue("FinancialLevelRisks".Trim().ToUpper(), out objectCollection))
					{
						foreach (IObject item in objectCollection.ObjectList)
						{
							if (item.SearchCellsBasedOnKey("sourcedata") != null && !string.IsNullOrEmpty(item.SearchCellsBasedOnKey("sourcedata").Value))
							{
								item.SearchCellsBasedOnKey("sourcedata").Value = string.Empty;
							}
							if (item.SearchCellsBasedOnKey("wpidentified") != null && !string.IsNullOrEmpty(item.SearchCellsBasedOnKey("wpidentified").Value))
							{
								CheckForKBA202InRiskWorkpaperIdentified(item.SearchCellsBasedOnKey("wpidentified"));
							}
							if (item.SearchCellsBasedOnKey("wpidentifiedinfo") != null && !string.IsNullOrEmpty(item.SearchCellsBasedOnKey("wpidentifiedinfo").Value))
							{
								CheckForKBA202InRiskWorkpaperIdentified(item.SearchCellsBasedOnKey("wpidentifiedinfo"));
							}
						}
					}
					if (current.ContentList.TryGetValue("AssertionLevelRisk".Trim().ToUpper(), out objectCollection))
					{
						foreach (IObject item2 in objectCollection.ObjectList)
						{
							if (item2.SearchCellsBasedOnKey("sourcedata") != null && !string.IsNullOrEmpty(item2.SearchCellsBasedOnKey("sourcedata").Value))
							{
								item2.SearchCellsBasedOnKey("sourcedata").Value = string.Empty;
							}
							if (item2.SearchCellsBasedOnKey("wpidentified") != null && !string.IsNullOrEmpty(item2.SearchCellsBasedOnKey("wpidentified").Value))
							{
								CheckForKBA202InRiskWorkpaperIdentified(item2.SearchCellsBasedOnKey("wpidentified"));
							}
							if (item2.SearchCellsBasedOnKey("wpidentifiedinfo") != null && !string.IsNullOrEmpty(item2.SearchCellsBasedOnKey("wpidentifiedinfo").Value))
							{
								CheckForKBA202InRiskWorkpaperIdentified(item2.SearchCellsBasedOnKey("wpidentifiedinfo"));
							}
						}
					}
					// Only cells that exist and are empty get the placeholder. A missing text4
					// cell is not created, and an existing choice is never overwritten.
					if (current.ContentList.TryGetValue("DocumentSpecialistUse".Trim().ToUpper(), out objectCollection) && objectCollection != null && objectCollection.ObjectList.Count > 0)
					{
						foreach (IObject item3 in objectCollection.ObjectList)
						{
							objectProperty2 = item3.SearchCellsBasedOnKey("text4");
							if (objectProperty2 != null && string.IsNullOrEmpty(objectProperty2.Value))
							{
								objectProperty2.Value = "Choose an item";
							}
						}
					}
					// This block runs only for the KBA103 container. Its Analysis descriptions are
					// copied into the KBA106 Analysis collection, and the KBA103 rows are then
					// emptied, so the data lives in one place after the upgrade.
					if (current.ContentList.TryGetValue("Analysis".Trim().ToUpper(), out objectCollection) && current.Key == "KBA103")
					{
						// The persisted KBA106 collection is preferred. If there is none, the
						// title's current collection is used as the target instead.
						objectCollection2 = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA106", TitleID, "Analysis");
						if (objectCollection2 == null)
						{
							objectCollection2 = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "Analysis");
						}
						// This repeats the persisted lookup on its own, so it stays null when
						// KBA106 has no persisted data even after the fallback above. That lets
						// the test below tell apart rows the user already customized in KBA106.
						IObjectCollection objectCollection3 = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA106", TitleID, "Analysis");
						foreach (IObject item4 in objectCollection.ObjectList)
						{
							// A description is carried over only when KBA106 has no persisted row
							// for this key, or that row has no description cell. Descriptions
							// already saved in KBA106 are left alone.
							if (objectCollection3 == null || objectCollection3.ObjectList.Count <= 0 || objectCollection3.ObjectList.SearchBasedOnKey(item4.Key) == null || objectCollection3.ObjectList.SearchBasedOnKey(item4.Key).SearchCellsBasedOnKey("description") == null)
							{
								@object = objectCollection2.ObjectList.SearchBasedOnKey(item4.Key);
								// Even then, the target description is filled only when it is
								// empty, so existing text always wins over the migrated value.
								if (@object != null && @object.SearchCellsBasedOnKey("description") != null && string.IsNullOrEmpty(@object.SearchCellsBasedOnKey("description").Value))
								{
									@object.SearchCellsBasedOnKey("description").Value = item4.SearchCellsBasedOnKey("description").Value;
								}
							}
						}
						// The source rows are removed only after the copy loop, because removing
						// them while enumerating the same list would break the foreach.
						for (int num5 = objectCollection.ObjectList.Count - 1; num5 >= 0; num5--)
						{
							objectCollection.ObjectList.Remove(objectCollection.ObjectList[num5]);
						}
					}
					// Review follows the same pattern as Analysis, with the same gate on persisted
					// KBA106 rows. Here the yesno value is overwritten without checking whether
					// the target already holds an answer.
					if (current.ContentList.TryGetValue("Review".Trim().ToUpper(), out objectCollection) && current.Key == "KBA103")
					{
						objectCollection2 = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA106", TitleID, "Review");
						if (objectCollection2 == null)
						{
							objectCollection2 = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "Review");
						}
						IObjectCollection objectCollection4 = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA106", TitleID, "Review");
						foreach (IObject item5 in objectCollection.ObjectList)
						{
							if (objectCollection4 == null || objectCollection4.ObjectList.Count <= 0 || objectCollection4.ObjectList.SearchBasedOnKey(item5.Key) == null || objectCollection4.ObjectList.SearchBasedOnKey(item5.Key).SearchCellsBasedOnKey("yesno") == null)
							{
								@object = objectCollection2.ObjectList.SearchBasedOnKey(item5.Key);
								if (@object != null && @object.SearchCellsBasedOnKey("yesno") != null)
								{
									@object.SearchCellsBasedOnKey("yesno").Value = item5.SearchCellsBasedOnKey("yesno").Value;
								}
							}
						}
						for (int num6 = objectCollection.ObjectList.Count - 1; num6 >= 0; num6--)
						{
							objectCollection.ObjectList.Remove(objectCollection.ObjectList[num6]);
						}
					}
					// SignificantEstimates rows are moved into KBA106, matched by row key. Unlike
					// Analysis and Review, the KBA103 rows are not removed afterwards.
					if (current.ContentList.TryGetValue("SignificantEstimates".Trim().ToUpper(), out objectCollection) && current.Key == "KBA103")
					{
						objectCollection2 = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA106", TitleID, "SignificantEstimates");
						if (objectCollection2 == null)
						{
							objectCollection2 = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "SignificantEstimates");
						}
						foreach (IObject item6 in objectCollection.ObjectList)
						{
							@object = objectCollection2.ObjectList.SearchBasedOnKey(item6.Key);
							// A key with no counterpart in KBA106 becomes a new user-entry row
							// flagged as added.
							if (@object == null)
							{
								@object = objectCollection2.NewObject(item6.Key, item6.Key);
								@object.IsUserEntry = true;
								@object.CustomizationStatus = CustomizeStatus.IsAdded;
								// Rules are built before the object is added and before its cells
								// are written. The SearchCellsBasedOnKey calls below depend on
								// those cells already existing on the new object.
								@object.BuildRule();
								objectCollection2.ObjectList.Add(@object);
								@object.SearchCellsBasedOnKey("description").Value = item6.SearchCellsBasedOnKey("description").Value;
								@object.SearchCellsBasedOnKey("workpaperreference").Value = item6.SearchCellsBasedOnKey("workpaperreference").Value;
								@object.SearchCellsBasedOnKey("reviewperformed").Value = item6.SearchCellsBasedOnKey("reviewperformed").Value;
								@object.SearchCellsBasedOnKey("amountcurrentyear").Value = item6.SearchCellsBasedOnKey("amountcurrentyear").Value;
								@object.SearchCellsBasedOnKey("auditevidence").Value = item6.SearchCellsBasedOnKey("auditevidence").Value;
								@object.SearchCellsBasedOnKey("amountprioryear").Value = item6.SearchCellsBasedOnKey("amountprioryear").Value;
								@object.SearchCellsBasedOnKey("rangeprioryear").Value = item6.SearchCellsBasedOnKey("rangeprioryear").Value;
								continue;
							}
							// An existing KBA106 row is marked as user entry but keeps every cell
							// it already has. Only cells missing from it are created, each filled
							// from the KBA103 row, so values already in KBA106 take precedence.
							@object.IsUserEntry = true;
							if (@object.SearchCellsBasedOnKey("description") == null)
							{
								objectProperty2 = @object.PropertyList.CreateObject();
								objectProperty2.Key = "description";
								objectProperty2.Value = item6.SearchCellsBasedOnKey("description").Value;
								@object.PropertyList.Add(objectProperty2);
							}
							if (@object.SearchCellsBasedOnKey("workpaperreference") == null)
							{
								objectProperty2 = @object.PropertyList.CreateObject();
								objectProperty2.Key = "workpaperreference";
								objectProperty2.Value = item6.SearchCellsBasedOnKey("workpaperreference").Value;
								@object.PropertyList.Add(objectProperty2);
							}
							if (@object.SearchCellsBasedOnKey("reviewperformed") == null)
							{
								objectProperty2 = @object.PropertyList.CreateObject();
								objectProperty2.Key = "reviewperformed";
								objectProperty2.Value = item6.SearchCellsBasedOnKey("reviewperformed").Value;
								@object.PropertyList.Add(objectProperty2);
							}
							if (@object.SearchCellsBasedOnKey("amountcurrentyear") == null)
							{
								objectProperty2 = @object.PropertyList.CreateObject();
								objectProperty2.Key = "amountcurrentyear";
								objectProperty2.Value = item6.SearchCellsBasedOnKey("amountcurrentyear").Value;
								@object.PropertyList.Add(objectProperty2);
							}
							if (@object.SearchCellsBasedOnKey("auditevidence") == null)
							{
								objectProperty2 = @object.PropertyList.CreateObject();
								objectProperty2.Key = "auditevidence";
								objectProperty2.Value = item6.SearchCellsBasedOnKey("auditevidence").Value;
								@object.PropertyList.Add(objectProperty2);
							}
							if (@object.SearchCellsBasedOnKey("amountprioryear") == null)
							{
								objectProperty2 = @object.PropertyList.CreateObject();
								objectProperty2.Key = "amountprioryear";
								objectProperty2.Value = item6.SearchCellsBasedOnKey("amountprioryear").Value;
								@object.PropertyList.Add(objectProperty2);
							}
							if (@object.SearchCellsBasedOnKey("rangeprioryear") == null)
							{
								objectProperty2 = @object.PropertyList.CreateObject();
								objectProperty2.Key = "rangeprioryear";
								objectProperty2.Value = item6.SearchCellsBasedOnKey("rangeprioryear").Value;
								@object.PropertyList.Add(objectProperty2);
							}
						}
					}
					// Other-matters user entries are moved into the KBA103 significant-matters
					// user entries, matched by key, and then removed from this container. Unlike
					// the blocks above, this one does not check which container it is in.
					if (current.ContentList.TryGetValue("OthMatUserEntry".Trim().ToUpper(), out objectCollection))
					{
						objectCollection2 = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA103", TitleID, "SignificantMattersUserEntry");
						if (objectCollection2 == null)
						{
							objectCollection2 = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "SignificantMattersUserEntry");
						}
						foreach (IObject item7 in objectCollection.ObjectList)
						{
							// The rules for new and existing rows match the SignificantEstimates
							// block. New rows are added and flagged; existing rows keep their own
							// description unless they lack the cell.
							@object = objectCollection2.ObjectList.SearchBasedOnKey(item7.Key);
							if (@object == null)
							{
								@object = objectCollection2.NewObject(item7.Key, item7.Key);
								@object.IsUserEntry = true;
								@object.CustomizationStatus = CustomizeStatus.IsAdded;
								@object.BuildRule();
								objectCollection2.ObjectList.Add(@object);
								@object.SearchCellsBasedOnKey("description").Value = item7.SearchCellsBasedOnKey("description").Value;
								continue;
							}
							@object.IsUserEntry = true;
							if (@object.SearchCellsBasedOnKey("description") == null)
							{
								objectProperty2 = @object.PropertyList.CreateObject();
								objectProperty2.Key = "description";
								objectProperty2.Value = item7.SearchCellsBasedOnKey("description").Value;
								@object.PropertyList.Add(objectProperty2);
							}
						}
						for (int num7 = objectCollection.ObjectList.Count - 1; num7 >= 0; num7--)
						{
							objectCollection.ObjectList.Remove(objectCollection.ObjectList[num7]);
						}
					}
					// The first row of this collection must carry the fixed key derived from
					// "IAAccessObjSigChange-1". If it carries any other key, it is renamed, and
					// its id cell is updated so the id matches the key.
					if (current.ContentList.TryGetValue("IAAccessObjSigChange".Trim().ToUpper(), out objectCollection) && objectCollection.ObjectList.Count > 0)
					{
						string b = CommonFunctions.TrimId("IAAccessObjSigChange-1", true);
						if (objectCollection.ObjectList[0].Key.Trim().ToUpper() != b.Trim().ToUpper())
						{
							IObject object2 = objectCollection.ObjectList[0];
							// The renamed row is taken out and appended, so it ends up last rather
							// than staying at index 0.
							objectCollection.ObjectList.RemoveAt(0);
							object2.Identifier = (object2.Key = b);
							if (object2.SearchCellsBasedOnKey("id") != null)
							{
								object2.SearchCellsBasedOnKey("id").Value = object2.Identifier;
							}
							objectCollection.ObjectList.Add(object2);
						}
					}
					// The old default row NUMBEROFDEVIATIONS-1 is always removed. When it was the
					// only row, it is kept under the new row key with its id cell updated, so the
					// user's answer survives the rename.
					if (current.ContentList.TryGetValue("NumberofDeviations".Trim().ToUpper(), out objectCollection) && objectCollection.ObjectList.SearchBasedOnKey("NUMBEROFDEVIATIONS-1") != null)
					{
						IObject object3 = objectCollection.ObjectList.SearchBasedOnKey("NUMBEROFDEVIATIONS-1");
						objectCollection.ObjectList.Remove(object3);
						if (objectCollection.ObjectList.Count == 0)
						{
							object3.Key = (object3.Identifier = "OVERALLQS_AUDITSAMPLEWORKSHEETTESTCONTROLS_7EXPECT");
							IObjectProperty objectProperty4 = object3.SearchCellsBasedOnKey("id");
							if (objectProperty4 != null)
							{
								objectProperty4.Value = "OVERALLQS_AUDITSAMPLEWORKSHEETTESTCONTROLS_7EXPECT";
							}
							objectCollection.ObjectList.Add(object3);
						}
						else
						{
							// When other rows remain, the row with the new key is expected to be
							// among them. Only its chooseitem cell is taken from the old row, and
							// only if the new row has none; the old row is then dropped.
							// SizeofSample and TechniqueSelection below follow the same rule, with
							// text2 and chooseitem respectively.
							IObject object4 = objectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_AUDITSAMPLEWORKSHEETTESTCONTROLS_7EXPECT");
							if (object4.SearchCellsBasedOnKey("chooseitem") == null)
							{
								object4.PropertyList.Add(object3.SearchCellsBasedOnKey("chooseitem"));
							}
						}
					}
					if (current.ContentList.TryGetValue("SizeofSample".Trim().ToUpper(), out objectCollection) && objectCollection.ObjectList.SearchBasedOnKey("SIZEOFSAMPLE-1") != null)
					{
						IObject object5 = objectCollection.ObjectList.SearchBasedOnKey("SIZEOFSAMPLE-1");
						objectCollection.ObjectList.Remove(object5);
						if (objectCollection.ObjectList.Count == 0)
						{
							object5.Key = (object5.Identifier = "OVERALLQS_AUDITSAMPLEWORKSHEETTESTCONTROLS_9a");
							IObjectProperty objectProperty5 = object5.SearchCellsBasedOnKey("id");
							if (objectProperty5 != null)
							{
								objectProperty5.Value = "OVERALLQS_AUDITSAMPLEWORKSHEETTESTCONTROLS_9a";
							}
							objectCollection.ObjectList.Add(object5);
						}
						else
						{
							IObject object6 = objectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_AUDITSAMPLEWORKSHEETTESTCONTROLS_9a");
							if (object6.SearchCellsBasedOnKey("text2") == null)
							{
								object6.PropertyList.Add(object5.SearchCellsBasedOnKey("text2"));
							}
						}
					}
					if (current.ContentList.TryGetValue("TechniqueSelection".Trim().ToUpper(), out objectCollection) && objectCollection.ObjectList.SearchBasedOnKey("TECHNIQUESELECTION-1") != null)
					{
						IObject object7 = objectCollection.ObjectList.SearchBasedOnKey("TECHNIQUESELECTION-1");
						objectCollection.ObjectList.Remove(object7);
						if (objectCollection.ObjectList.Count == 0)
						{
							object7.Key = (object7.Identifier = "OVERALLQS_AUDITSAMPLEWORKSHEETTESTCONTROLS_9b");
							IObjectProperty objectProperty6 = object7.SearchCellsBasedOnKey("id");
							if (objectProperty6 != null)
							{
								objectProperty6.Value = "OVERALLQS_AUDITSAMPLEWORKSHEETTESTCONTROLS_9b";
							}
							objectCollection.ObjectList.Add(object7);
						}
						else
						{
							IObject object8 = objectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_AUDITSAMPLEWORKSHEETTESTCONTROLS_9b");
							if (object8.SearchCellsBasedOnKey("chooseitem") == null)
							{
								object8.PropertyList.Add(object7.SearchCellsBasedOnKey("chooseitem"));
							}
						}
					}
					// These container keys are written already in upper case, so they are passed
					// to TryGetValue without normalising. Each sign-off table is given its old row
					// key and the row key it should now use.
					if (current.ContentList.TryGetValue("TAXSPECREVSIGNOFF", out objectCollection))
					{
						SetCorrectValueForInTable(objectCollection, "taxspecRevSignOff-1", "OVERALL_PR_TAXSIGNOFF");
					}
					if (current.ContentList.TryGetValue("DETREVSIGNOFF", out objectCollection))
					{
						SetCorrectValueForInTable(objectCollection, "detRevSignOff-1", "OVERALL_PR_APPROVALCHECKLSITPINCIPAL");
					}
					if (current.ContentList.TryGetValue("PRINREVSIGNOFF", out objectCollection))
					{
						SetCorrectValueForInTable(objectCollection, "PrinRevSignOff-1", "OVERALL_PR_APPROVALCHECKLSITQUALITY");
					}
					// Each of these passes a prior-year answer cell by name, and the collection's
					// values for that cell are corrected by SetCorrectValueForPriorYearText. The
					// cell differs by group: answer2, chooseitem, pychange, PSLine1 to PSLine3, or
					// prioryearitem.
					if (current.ContentList.TryGetValue("INDUSTRYCONDITION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "answer2");
					}
					if (current.ContentList.TryGetValue("REGULATORYENV", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "answer2");
					}
					if (current.ContentList.TryGetValue("OTHEREXTERNALFACTORS", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "answer2");
					}
					if (current.ContentList.TryGetValue("BUSINESSOPERATION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "answer2");
					}
					if (current.ContentList.TryGetValue("INVESTMENT", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "answer2");
					}
					if (current.ContentList.TryGetValue("FINANCINGFACTORS", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "answer2");
					}
					if (current.ContentList.TryGetValue("FINANCIALREPORTS", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "answer2");
					}
					if (current.ContentList.TryGetValue("ENTITIESOBJECTIVES", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "answer2");
					}
					if (current.ContentList.TryGetValue("MEASUREMENTANDREVIEW", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "answer2");
					}
					if (current.ContentList.TryGetValue("INCENTIVESANDPRESSURE", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "answer2");
					}
					if (current.ContentList.TryGetValue("OPPURTUNITIES", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "answer2");
					}
					if (current.ContentList.TryGetValue("ATTITUDESRATIONALIZATIONS", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "answer2");
					}
					if (current.ContentList.TryGetValue("FRFINCENTIVES", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "answer2");
					}
					if (current.ContentList.TryGetValue("FRFOPPURTUNITIES", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "answer2");
					}
					if (current.ContentList.TryGetValue("FRFATTITUDES", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "answer2");
					}
					if (current.ContentList.TryGetValue("ILLEGALACTS", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "answer2");
					}
					if (current.ContentList.TryGetValue("ENTITYPRIORYEAR", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("PERSONNELPRIORYEARCHANGE", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("DIRECTORSPRIORYEARCHANGE", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("MEMBERSPRIORYEARCHANGE", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					// The pychange groups here pass applyToGC: false, unlike the IT pychange
					// groups further down, which use the default. Each standard collection is
					// paired with its USERENTRY counterpart so that both predefined and user-added
					// rows are corrected.
					if (current.ContentList.TryGetValue("SOUNDINTEGRITYANDETHICAL", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("SOUNDINTEGRITYANDETHICALUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("CHARGEDGOVANDEXERCISEOVER", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("CHARGEDGOVANDEXERCISEOVERUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("MGMTPHILANDOPRSTYLE", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("MGMTPHILANDOPRSTYLEUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("ORGSTRUCSUPPORTS", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("ORGSTRUCSUPPORTSUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("INDCOMPETENTINFINREP", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("INDCOMPETENTINFINREPUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("LEVELOFAUTHANDRESP", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("LEVELOFAUTHANDRESPUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("HRPOLANDPRACT", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("HRPOLANDPRACTUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("RISKOFFRAUD", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("RISKOFFRAUDUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("RISKRELEVTOFINSTAT", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("RISKRELEVTOFINSTATUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("ACHIEVEMENTOFFINREP", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("ACHIEVEMENTOFFINREPUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("ROLESAFFECTFINREP", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("ROLESAFFECTFINREPUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("EFFECTIVEMETHODTOCOMM", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("EFFECTIVEMETHODTOCOMMUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("COMMBTWMGTANDCHARGED", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("COMMBTWMGTANDCHARGEDUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("FINREPAFFECT", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("FINREPAFFECTUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("ONGOINGMONTPROC", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("ONGOINGMONTPROCUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("sepevalctrlcom", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("SEPEVALCTRLCOMUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("INTERCTRLDEF", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("INTERCTRLDEFUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("INFOMGMTMONPROC", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("INFOMGMTMONPROCUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("SEPEVALCTRLCOM", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("SEPEVALCTRLCOMUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange", applyToGC: false);
					}
					if (current.ContentList.TryGetValue("ITAPPFORM", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange");
					}
					if (current.ContentList.TryGetValue("ITAPPFORMUSERENTRY", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange");
					}
					if (current.ContentList.TryGetValue("ITEMSRELATEDTOITAPP", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange");
					}
					if (current.ContentList.TryGetValue("PROGDEVANDCHANGE", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange");
					}
					if (current.ContentList.TryGetValue("OPERATIONSANDLOGICAL", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "pychange");
					}
					// The same collection is looked up three times because each call corrects a
					// single cell, one for each of PSLine1, PSLine2 and PSLine3.
					if (current.ContentList.TryGetValue("PRODUCTSERVICELINE", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "PSLine1");
					}
					if (current.ContentList.TryGetValue("PRODUCTSERVICELINE", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "PSLine2");
					}
					if (current.ContentList.TryGetValue("PRODUCTSERVICELINE", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "PSLine3");
					}
					if (current.ContentList.TryGetValue("CHANGEFROMPRIORYEAR", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("SPECIALISTREPUTATIONLIST", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("SCOPEUNDERSTANDINGITEMLIST", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("INTERESTRELATIONSHIPSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("SPECIALISTSRELATIONSHIPLIST", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("SIGNIFICANTASSUMPTIONSLIST", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("SOURCEDATASELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("MGMTCHANGEFROMPRIORYEAR", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("MGMTSPECIALISTREPUTATIONLIST", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("MGMTINTERESTRELATIONSHIPLIST", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("MGMTSPECIALISTSOBJECTIVITYLIST", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("MGMTSPECIALISTSRELATIONSHIPLIST", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("MGMTSIGNIFICANTASSUMPTIONSLIST", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("MGMTSOURCEDATASELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("KEYMEMBERSOFAUDITSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("ORGINTERNALAUDITSTATUSSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("PRIMARYRESPONSIBILITYDIRECTIVESELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("INTERNALAUDITPLANSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("INTERNALAUDITACCESSIBILITYSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("IARELEVANCYSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("IAFRELEVANCYSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("RATIONALSUPPORTOFFRSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("RATIONALSUPPORTEFFICIENCYSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("EDUANDPROFSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("EDUCATIONTRAININGSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("INTERNALAUDITPOLICYSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("IAAPPLICATIONSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("IASUPERVISIONSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("IAREPORTSSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("IAPERFORMANCEEVOLSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("IACOMPETENCYSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("RELIANCERSSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("IAREPORTINGSTRUCTURESELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("IAOBJECTIVITYSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("IASTATUSSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("IARESTRICTIONSSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("IAOBJECTIVITYOTHERSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("IAACCESSOBJECTIVITYSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("IAOBJECTIVITYRELIANCESELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("RSOBJECTIVITYRELIANCESELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("COMMUNICATIONEFFECTIVESELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("IAFCOMMUNCIATIONRELIANCESELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("RSCOMMUNCIATIONRELIANCESELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("QUALIFICATIONSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("REPUTAIONSELECTION", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("SHAREHOLDERSELECTIONNONCOMPLEX", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("PERSONNELSELECTIONNONCOMPLEX", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("DIRECTORSELECTIONNONCOMPLEX", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("MEMBERSELECTIONNONCOMPLEX", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "chooseitem");
					}
					if (current.ContentList.TryGetValue("SERVICEORGPRIORYEARCHANGE", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "prioryearitem");
					}
				}
				// This holds rows merged into another row. They are removed only after the foreach
				// below finishes, because removing from ObjectList during that enumeration would
				// invalidate it.
				List<IObject> list = new List<IObject>();
				// This runs once, after the container loop, on the persisted KBA104
				// internal-control-deficiency rows. Older rows keyed by the CRC of a source row's
				// RowID are merged into the row keyed by the CRC of its RowKey.
				objectCollection = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA104", TitleID, "InternalControlDeficiencies");
				if (objectCollection != null)
				{
					foreach (IObject item8 in objectCollection.ObjectList)
					{
						DataFlowInformationList dataFlowInformationList = new DataFlowInformationList();
						objectProperty3 = item8.SearchCellsBasedOnKey("sourcedata");
						string text = string.Empty;
						// A row with no source data, or an empty one, keeps its key and is never
						// merged.
						if (objectProperty3 != null && !string.IsNullOrEmpty(objectProperty3.Value))
						{
							dataFlowInformationList.DeSerialize(objectProperty3.Value);
							// Only the first data-flow entry of the deserialized source data is
							// used to derive keys.
							dataFlowInfo = dataFlowInformationList[0].SourceData;
							string b = string.Empty;
							// The two operating-effectiveness questions take a key suffix: the AR
							// question uses the source container key, and the JE question always
							// uses AUD814. Every other row uses no suffix.
							if (dataFlowInfo.RowKey.ToUpper() == "AR_PR_QUESTION_TESTOFOPERATINGEFFECTIVENESS" || dataFlowInfo.RowKey.ToUpper() == "JE_PR_QUESTION_TESTOFOPERATINGEFFECTIVENESS")
							{
								b = ((!(dataFlowInfo.RowKey.ToUpper() == "JE_PR_QUESTION_TESTOFOPERATINGEFFECTIVENESS")) ? dataFlowInfo.ContainerKey : "AUD814");
							}
							// For example, a JE question row with RowID R is expected to be keyed
							// CRC32(R + "AUD814"). If its key equals that value, it is an
							// old-style row and gets re-keyed to CRC32(RowKey + "AUD814").
							text = Crc32.ComputeCRC(dataFlowInfo.RowID + b).ToString();
							// IsStringEqual is used so the stored key and the CRC text match
							// regardless of case.
							if (item8.Key.IsStringEqual(text))
							{
								text = Crc32.ComputeCRC(dataFlowInfo.RowKey + b).ToString();
								// When a row already exists under the new key, it is treated as a
								// duplicate of this one.
								@object = objectCollection.ObjectList.SearchBasedOnKey(text);
								if (@object != null)
								{
									// Every cell of that duplicate is copied onto this row,
									// overwriting existing values and creating missing cells.
									// Afterwards this row carries the duplicate's data while
									// keeping its own position, and the duplicate is queued for
									// removal.
									foreach (IObjectProperty item9 in @object.PropertyList)
									{
										if (item8.SearchCellsBasedOnKey(item9.Key) != null)
										{
											item8.SearchCellsBasedOnKey(item9.Key).Value = item9.Value;
											continue;
										}
										objectProperty2 = item8.PropertyList.CreateObject();
										objectProperty2.Key = item9.Key;
										objectProperty2.Value = item9.Value;
										item8.PropertyList.Add(objectProperty2);
									}
									list.Add(@object);
								}
								// Key and Identifier are set together, and the id cell is kept
								// equal to the key, so later lookups by key find this row under
								// its new value.
								item8.Identifier = (item8.Key = text);
								objectProperty3 = item8.SearchCellsBasedOnKey("id");
								if (objectProperty3 != null)
								{
									objectProperty3.Value = item8.Key;
								}
							}
						}
					}
					// With nothing queued there is nothing to remove. Returning here is harmless,
					// because no steps follow the merge.
					if (list.Count <= 0)
					{
						return;
					}
					foreach (IObject item10 in list)
					{
						objectCollection.ObjectList.Remove(item10);
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception is logged and swallowed. Changes already made before the failure
				// stay applied, and the steps after the failing one do not run.
				GaldalinTrace.WriteException(ex);
			}
		}
	}
}
