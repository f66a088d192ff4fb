/*
 * Upgrades user-customized data saved under an older layout so that it fits the current layout for
 * this title. It walks every container in BinderDataStore.UserCustomizeDataList whose TitleID
 * matches this extension's TitleID. Inside each matching container it looks up named collections
 * and, depending on the collection, rewrites cell values, clears cells, renames or deletes rows,
 * or copies rows from KBA103 containers into persisted KBA106 and KBA103 collections. Many tables
 * are passed to SetCorrectValueForPriorYearText or SetCorrectValueForInTable with a column key.
 * After the loop, rows in the persisted KBA104 deficiency table are re-keyed from the CRC32 of
 * their source data, and rows that end up duplicated are merged. Any exception is traced and
 * swallowed, so changes made before a failure are kept.
 */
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
		/// The blocks run in a fixed order for each container. Later steps can read collections
		/// that earlier steps, or earlier containers, have already changed, such as the persisted
		/// KBA106 and KBA103 collections. The method returns nothing, and a failure part-way leaves
		/// the data partly migrated.
		/// </summary>
		protected virtual void SupportBackwardCompatibility()
		{
			// Everything sits in one try block, so an exception in any block skips all the steps
			// after it, for this container and for every container after it.
			try
			{
				// These locals are shared by every block and reassigned by each one. The out
				// parameter of each TryGetValue overwrites objectCollection, so no value carries
				// over between blocks.
				IObjectCollection objectCollection = null;
				IObjectProperty objectProperty = null;
				IObjectCollection targetCollection = null;
				IObjectProperty cell = null;
				IObjectProperty deficiencyCell = null;
				IObject targetRow = null;
				Galdalin.KnowledgeCoach.Interface.FlowInfo dataFlowInfo;
				// Only the persisted user-customized containers are touched here; collections
				// built by BinderDataStore.GetCollection are used only as fallbacks further down.
				foreach (Container current in BinderDataStore.UserCustomizeDataList)
				{
					// Title IDs are compared after trimming and upper-casing, so " abc " and "ABC"
					// count as the same title.
					if (current.TitleID.Trim().ToUpper() != TitleID.Trim().ToUpper())
					{
						continue;
					}
					objectCollection = null;
					// Collection names are upper-cased before the lookup. This matches the literal
					// upper-case keys used further down, so ContentList is expected to hold
					// upper-case names.
					if (current.ContentList.TryGetValue("findingsUserEntry".Trim().ToUpper(), out objectCollection) && objectCollection.ObjectList.Count > 0)
					{
						// The loop runs from the last row to the first so that removing the row at
						// rowIndex shifts only rows that have already been visited. With rows
						// 0..2, removing row 2 leaves rows 0 and 1 where they were.
						for (int rowIndex = objectCollection.ObjectList.Count - 1; rowIndex >= 0; rowIndex--)
						{
							objectProperty = objectCollection.ObjectList[rowIndex].SearchCellsBasedOnKey("FindingType");
							// Rows without a FindingType cell, or with an empty value, are left
							// unchanged.
							if (objectProperty == null || string.IsNullOrEmpty(objectProperty.Value))
							{
								continue;
							}
							// The renamed value is checked again below, but "Substantive Matter"
							// matches neither later test, so a renamed row is kept.
							if (objectProperty.Value.IsStringEqual("Significant Matter"))
							{
								objectProperty.Value = "Substantive Matter";
							}
							// The old "Other Matter" type is folded into "Substantive Matter" as
							// well, while the two risk types are not kept in the findings table at
							// all and their rows are deleted.
							if (objectProperty.Value.Trim().ToUpper() == "Other Matter".Trim().ToUpper())
							{
								objectProperty.Value = "Substantive Matter";
							}
							else if (objectProperty.Value.Trim().ToUpper() == "Financial Statement Level Risk".Trim().ToUpper() || objectProperty.Value.Trim().ToUpper() == "Specific Risk".Trim().ToUpper())
							{
								objectCollection.ObjectList.Remove(objectCollection.ObjectList[rowIndex]);
							}
						}
					}
					// In the significant-matters table, the risk-level cell is cleared only when
					// it holds one of the two risk values, but the specific-risk audit-area cell
					// is cleared whenever it has any value. No rows are removed, even though the
					// loop runs backwards.
					if (current.ContentList.TryGetValue("SignificantMattersUserEntry".Trim().ToUpper(), out objectCollection))
					{
						for (int rowIndex = objectCollection.ObjectList.Count - 1; rowIndex >= 0; rowIndex--)
						{
							objectProperty = objectCollection.ObjectList[rowIndex].SearchCellsBasedOnKey("RiskLevelType");
							if (objectProperty != null && !string.IsNullOrEmpty(objectProperty.Value) && (objectProperty.Value.Trim().ToUpper() == "Financial Statement Risk".Trim().ToUpper() || objectProperty.Value.Trim().ToUpper() == "Assertion Level Risk".Trim().ToUpper()))
							{
								objectProperty.Value = string.Empty;
							}
							objectProperty = objectCollection.ObjectList[rowIndex].SearchCellsBasedOnKey("SpecificRiskAuditarea");
							if (objectProperty != null && !string.IsNullOrEmpty(objectProperty.Value))
							{
								objectProperty.Value = string.Empty;
							}
						}
					}
					// Both risk-related-controls tables are emptied one row at a time. The
					// collection objects stay in ContentList with no rows.
					if (current.ContentList.TryGetValue("RiskRelatedControls".Trim().ToUpper(), out objectCollection))
					{
						for (int rowIndex = objectCollection.ObjectList.Count - 1; rowIndex >= 0; rowIndex--)
						{
							objectCollection.ObjectList.Remove(objectCollection.ObjectList[rowIndex]);
						}
					}
					if (current.ContentList.TryGetValue("RiskRelatedControlsUserEntry".Trim().ToUpper(), out objectCollection))
					{
						for (int rowIndex = objectCollection.ObjectList.Count - 1; rowIndex >= 0; rowIndex--)
						{
							objectCollection.ObjectList.Remove(objectCollection.ObjectList[rowIndex]);
						}
					}
					// In each financial-level risk row, sourcedata is cleared, and each non-empty
					// wpidentified or wpidentifiedinfo cell is passed on its own to
					// CheckForKBA202InRiskWorkpaperIdentified. Rows that lack a cell skip that
					// step.
					if (current.ContentList.TryGetValue("FinancialLevelRisks".Trim().ToUpper(), out objectCollection))
					{
						foreach (IObject financialRiskRow in objectCollection.ObjectList)
						{
							if (financialRiskRow.SearchCellsBasedOnKey("sourcedata") != null && !string.IsNullOrEmpty(financialRiskRow.SearchCellsBasedOnKey("sourcedata").Value))
							{
								financialRiskRow.SearchCellsBasedOnKey("sourcedata").Value = string.Empty;
							}
							if (financialRiskRow.SearchCellsBasedOnKey("wpidentified") != null && !string.IsNullOrEmpty(financialRiskRow.SearchCellsBasedOnKey("wpidentified").Value))
							{
								CheckForKBA202InRiskWorkpaperIdentified(financialRiskRow.SearchCellsBasedOnKey("wpidentified"));
							}
							if (financialRiskRow.SearchCellsBasedOnKey("wpidentifiedinfo") != null && !string.IsNullOrEmpty(financialRiskRow.SearchCellsBasedOnKey("wpidentifiedinfo").Value))
							{
								CheckForKBA202InRiskWorkpaperIdentified(financialRiskRow.SearchCellsBasedOnKey("wpidentifiedinfo"));
							}
						}
					}
					// Assertion-level risk rows get the same treatment as financial-level risk
					// rows above: sourcedata is cleared and both workpaper cells go to the same
					// check.
					if (current.ContentList.TryGetValue("AssertionLevelRisk".Trim().ToUpper(), out objectCollection))
					{
						foreach (IObject assertionRiskRow in objectCollection.ObjectList)
						{
							if (assertionRiskRow.SearchCellsBasedOnKey("sourcedata") != null && !string.IsNullOrEmpty(assertionRiskRow.SearchCellsBasedOnKey("sourcedata").Value))
							{
								assertionRiskRow.SearchCellsBasedOnKey("sourcedata").Value = string.Empty;
							}
							if (assertionRiskRow.SearchCellsBasedOnKey("wpidentified") != null && !string.IsNullOrEmpty(assertionRiskRow.SearchCellsBasedOnKey("wpidentified").Value))
							{
								CheckForKBA202InRiskWorkpaperIdentified(assertionRiskRow.SearchCellsBasedOnKey("wpidentified"));
							}
							if (assertionRiskRow.SearchCellsBasedOnKey("wpidentifiedinfo") != null && !string.IsNullOrEmpty(assertionRiskRow.SearchCellsBasedOnKey("wpidentifiedinfo").Value))
							{
								CheckForKBA202InRiskWorkpaperIdentified(assertionRiskRow.SearchCellsBasedOnKey("wpidentifiedinfo"));
							}
						}
					}
					// Only text4 cells that exist and are empty get the "Choose an item" value.
					// Rows without a text4 cell are not given one.
					if (current.ContentList.TryGetValue("DocumentSpecialistUse".Trim().ToUpper(), out objectCollection) && objectCollection != null && objectCollection.ObjectList.Count > 0)
					{
						foreach (IObject specialistUseRow in objectCollection.ObjectList)
						{
							cell = specialistUseRow.SearchCellsBasedOnKey("text4");
							if (cell != null && string.IsNullOrEmpty(cell.Value))
							{
								cell.Value = "Choose an item";
							}
						}
					}
					// This runs only for the container keyed "KBA103". Its Analysis rows feed the
					// KBA106 Analysis collection: the persisted copy if there is one, otherwise
					// the one returned by BinderDataStore.GetCollection.
					if (current.ContentList.TryGetValue("Analysis".Trim().ToUpper(), out objectCollection) && current.Key == "KBA103")
					{
						targetCollection = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA106", TitleID, "Analysis");
						if (targetCollection == null)
						{
							targetCollection = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "Analysis");
						}
						// This repeats the lookup made for targetCollection. It is kept separate
						// because targetCollection may have come from the GetCollection fallback,
						// while this value says whether KBA106 already holds persisted user data.
						IObjectCollection persistedAnalysis = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA106", TitleID, "Analysis");
						foreach (IObject analysisRow in objectCollection.ObjectList)
						{
							// A description is copied only when KBA106 has no persisted
							// description cell for this key. Example: if persisted KBA106 has row
							// "A" with a description cell, source row "A" is skipped even when
							// that cell is empty; if row "A" is missing there, the copy goes
							// ahead.
							if (persistedAnalysis == null || persistedAnalysis.ObjectList.Count <= 0 || persistedAnalysis.ObjectList.SearchBasedOnKey(analysisRow.Key) == null || persistedAnalysis.ObjectList.SearchBasedOnKey(analysisRow.Key).SearchCellsBasedOnKey("description") == null)
							{
								targetRow = targetCollection.ObjectList.SearchBasedOnKey(analysisRow.Key);
								// The target row must exist and must already have an empty
								// description cell. Rows and cells are never created here, unlike
								// in the estimates block below.
								if (targetRow != null && targetRow.SearchCellsBasedOnKey("description") != null && string.IsNullOrEmpty(targetRow.SearchCellsBasedOnKey("description").Value))
								{
									targetRow.SearchCellsBasedOnKey("description").Value = analysisRow.SearchCellsBasedOnKey("description").Value;
								}
							}
						}
						// After the copy, the KBA103 Analysis collection is emptied, so running
						// the method again finds no rows to copy.
						for (int rowIndex = objectCollection.ObjectList.Count - 1; rowIndex >= 0; rowIndex--)
						{
							objectCollection.ObjectList.Remove(objectCollection.ObjectList[rowIndex]);
						}
					}
					// Review rows follow the same path as Analysis, but with the yesno cell. Here
					// the target value is overwritten even when it is not empty, as long as KBA106
					// has no persisted yesno cell for that key.
					if (current.ContentList.TryGetValue("Review".Trim().ToUpper(), out objectCollection) && current.Key == "KBA103")
					{
						targetCollection = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA106", TitleID, "Review");
						if (targetCollection == null)
						{
							targetCollection = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "Review");
						}
						IObjectCollection persistedReview = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA106", TitleID, "Review");
						foreach (IObject reviewRow in objectCollection.ObjectList)
						{
							if (persistedReview == null || persistedReview.ObjectList.Count <= 0 || persistedReview.ObjectList.SearchBasedOnKey(reviewRow.Key) == null || persistedReview.ObjectList.SearchBasedOnKey(reviewRow.Key).SearchCellsBasedOnKey("yesno") == null)
							{
								targetRow = targetCollection.ObjectList.SearchBasedOnKey(reviewRow.Key);
								if (targetRow != null && targetRow.SearchCellsBasedOnKey("yesno") != null)
								{
									targetRow.SearchCellsBasedOnKey("yesno").Value = reviewRow.SearchCellsBasedOnKey("yesno").Value;
								}
							}
						}
						for (int rowIndex = objectCollection.ObjectList.Count - 1; rowIndex >= 0; rowIndex--)
						{
							objectCollection.ObjectList.Remove(objectCollection.ObjectList[rowIndex]);
						}
					}
					// Significant estimates from the KBA103 container are merged into KBA106.
					// Unlike Analysis and Review, the source rows are not removed afterwards, so a
					// later run will visit them again.
					if (current.ContentList.TryGetValue("SignificantEstimates".Trim().ToUpper(), out objectCollection) && current.Key == "KBA103")
					{
						targetCollection = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA106", TitleID, "SignificantEstimates");
						if (targetCollection == null)
						{
							targetCollection = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "SignificantEstimates");
						}
						foreach (IObject estimateRow in objectCollection.ObjectList)
						{
							targetRow = targetCollection.ObjectList.SearchBasedOnKey(estimateRow.Key);
							// A missing target row is created with the source key used as both of
							// its first two arguments. It is flagged as a user entry with status
							// IsAdded, and BuildRule is called before it is added to the
							// collection.
							if (targetRow == null)
							{
								targetRow = targetCollection.NewObject(estimateRow.Key, estimateRow.Key);
								targetRow.IsUserEntry = true;
								targetRow.CustomizationStatus = CustomizeStatus.IsAdded;
								targetRow.BuildRule();
								targetCollection.ObjectList.Add(targetRow);
								// These seven assignments index the new row's cells without null
								// checks, so they depend on the new row already holding every one
								// of these keys once BuildRule and Add have run. They also read
								// each source cell without a check.
								targetRow.SearchCellsBasedOnKey("description").Value = estimateRow.SearchCellsBasedOnKey("description").Value;
								targetRow.SearchCellsBasedOnKey("workpaperreference").Value = estimateRow.SearchCellsBasedOnKey("workpaperreference").Value;
								targetRow.SearchCellsBasedOnKey("reviewperformed").Value = estimateRow.SearchCellsBasedOnKey("reviewperformed").Value;
								targetRow.SearchCellsBasedOnKey("amountcurrentyear").Value = estimateRow.SearchCellsBasedOnKey("amountcurrentyear").Value;
								targetRow.SearchCellsBasedOnKey("auditevidence").Value = estimateRow.SearchCellsBasedOnKey("auditevidence").Value;
								targetRow.SearchCellsBasedOnKey("amountprioryear").Value = estimateRow.SearchCellsBasedOnKey("amountprioryear").Value;
								targetRow.SearchCellsBasedOnKey("rangeprioryear").Value = estimateRow.SearchCellsBasedOnKey("rangeprioryear").Value;
								// A new row has been filled in full, so the missing-cell checks
								// below are skipped for it.
								continue;
							}
							// For an existing target row, any cells it already has are kept as
							// they are, even when empty. Only cells that are absent are created
							// and given the source value.
							targetRow.IsUserEntry = true;
							if (targetRow.SearchCellsBasedOnKey("description") == null)
							{
								cell = targetRow.PropertyList.CreateObject();
								cell.Key = "description";
								cell.Value = estimateRow.SearchCellsBasedOnKey("description").Value;
								targetRow.PropertyList.Add(cell);
							}
							if (targetRow.SearchCellsBasedOnKey("workpaperreference") == null)
							{
								cell = targetRow.PropertyList.CreateObject();
								cell.Key = "workpaperreference";
								cell.Value = estimateRow.SearchCellsBasedOnKey("workpaperreference").Value;
								targetRow.PropertyList.Add(cell);
							}
							if (targetRow.SearchCellsBasedOnKey("reviewperformed") == null)
							{
								cell = targetRow.PropertyList.CreateObject();
								cell.Key = "reviewperformed";
								cell.Value = estimateRow.SearchCellsBasedOnKey("reviewperformed").Value;
								targetRow.PropertyList.Add(cell);
							}
							if (targetRow.SearchCellsBasedOnKey("amountcurrentyear") == null)
							{
								cell = targetRow.PropertyList.CreateObject();
								cell.Key = "amountcurrentyear";
								cell.Value = estimateRow.SearchCellsBasedOnKey("amountcurrentyear").Value;
								targetRow.PropertyList.Add(cell);
							}
							if (targetRow.SearchCellsBasedOnKey("auditevidence") == null)
							{
								cell = targetRow.PropertyList.CreateObject();
								cell.Key = "auditevidence";
								cell.Value = estimateRow.SearchCellsBasedOnKey("auditevidence").Value;
								targetRow.PropertyList.Add(cell);
							}
							if (targetRow.SearchCellsBasedOnKey("amountprioryear") == null)
							{
								cell = targetRow.PropertyList.CreateObject();
								cell.Key = "amountprioryear";
								cell.Value = estimateRow.SearchCellsBasedOnKey("amountprioryear").Value;
								targetRow.PropertyList.Add(cell);
							}
							if (targetRow.SearchCellsBasedOnKey("rangeprioryear") == null)
							{
								cell = targetRow.PropertyList.CreateObject();
								cell.Key = "rangeprioryear";
								cell.Value = estimateRow.SearchCellsBasedOnKey("rangeprioryear").Value;
								targetRow.PropertyList.Add(cell);
							}
						}
					}
					// Other-matter user rows are moved into KBA103's SignificantMattersUserEntry
					// collection. This block does not check current.Key, so it runs for any
					// container of this title that has the collection.
					if (current.ContentList.TryGetValue("OthMatUserEntry".Trim().ToUpper(), out objectCollection))
					{
						targetCollection = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA103", TitleID, "SignificantMattersUserEntry");
						if (targetCollection == null)
						{
							targetCollection = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "SignificantMattersUserEntry");
						}
						foreach (IObject otherMatterRow in objectCollection.ObjectList)
						{
							targetRow = targetCollection.ObjectList.SearchBasedOnKey(otherMatterRow.Key);
							if (targetRow == null)
							{
								// A new row here has only its description set, following the same
								// create, flag, BuildRule and Add steps as new estimate rows.
								targetRow = targetCollection.NewObject(otherMatterRow.Key, otherMatterRow.Key);
								targetRow.IsUserEntry = true;
								targetRow.CustomizationStatus = CustomizeStatus.IsAdded;
								targetRow.BuildRule();
								targetCollection.ObjectList.Add(targetRow);
								targetRow.SearchCellsBasedOnKey("description").Value = otherMatterRow.SearchCellsBasedOnKey("description").Value;
								continue;
							}
							targetRow.IsUserEntry = true;
							if (targetRow.SearchCellsBasedOnKey("description") == null)
							{
								cell = targetRow.PropertyList.CreateObject();
								cell.Key = "description";
								cell.Value = otherMatterRow.SearchCellsBasedOnKey("description").Value;
								targetRow.PropertyList.Add(cell);
							}
						}
						// The source collection is emptied once its rows have been copied, so a
						// second run adds nothing.
						for (int rowIndex = objectCollection.ObjectList.Count - 1; rowIndex >= 0; rowIndex--)
						{
							objectCollection.ObjectList.Remove(objectCollection.ObjectList[rowIndex]);
						}
					}
					// The first row must carry the key that CommonFunctions.TrimId returns for
					// "IAAccessObjSigChange-1". Otherwise that row is taken out, renamed and
					// appended to the end of the list. With a single row it ends up back at index
					// 0.
					if (current.ContentList.TryGetValue("IAAccessObjSigChange".Trim().ToUpper(), out objectCollection) && objectCollection.ObjectList.Count > 0)
					{
						string expectedKey = CommonFunctions.TrimId("IAAccessObjSigChange-1", true);
						if (objectCollection.ObjectList[0].Key.Trim().ToUpper() != expectedKey.Trim().ToUpper())
						{
							IObject firstRow = objectCollection.ObjectList[0];
							objectCollection.ObjectList.RemoveAt(0);
							// The chained assignment sets Key first and then gives Identifier the
							// same value. The id cell, if there is one, is updated to match so all
							// three stay equal.
							firstRow.Identifier = (firstRow.Key = expectedKey);
							if (firstRow.SearchCellsBasedOnKey("id") != null)
							{
								firstRow.SearchCellsBasedOnKey("id").Value = firstRow.Identifier;
							}
							objectCollection.ObjectList.Add(firstRow);
						}
					}
					// Each of the three sampling tables below follows the same pattern. The old
					// "-1" row is always removed. If it was the only row, it is renamed to the new
					// key and put back. If other rows remain, its value cell is moved onto the
					// new-key row.
					if (current.ContentList.TryGetValue("NumberofDeviations".Trim().ToUpper(), out objectCollection) && objectCollection.ObjectList.SearchBasedOnKey("NUMBEROFDEVIATIONS-1") != null)
					{
						IObject oldDeviationsRow = objectCollection.ObjectList.SearchBasedOnKey("NUMBEROFDEVIATIONS-1");
						objectCollection.ObjectList.Remove(oldDeviationsRow);
						// A count of zero after the removal means there is no new-key row yet, so
						// the old row, with its values, becomes that row.
						if (objectCollection.ObjectList.Count == 0)
						{
							oldDeviationsRow.Key = (oldDeviationsRow.Identifier = "OVERALLQS_AUDITSAMPLEWORKSHEETTESTCONTROLS_7EXPECT");
							IObjectProperty idCell = oldDeviationsRow.SearchCellsBasedOnKey("id");
							if (idCell != null)
							{
								idCell.Value = "OVERALLQS_AUDITSAMPLEWORKSHEETTESTCONTROLS_7EXPECT";
							}
							objectCollection.ObjectList.Add(oldDeviationsRow);
						}
						else
						{
							// This branch expects the rows still present to include the new key. A
							// missing row makes the next line throw, and the catch then ends the
							// whole method.
							IObject newDeviationsRow = objectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_AUDITSAMPLEWORKSHEETTESTCONTROLS_7EXPECT");
							if (newDeviationsRow.SearchCellsBasedOnKey("chooseitem") == null)
							{
								// The cell object itself is moved from the discarded old row onto
								// the new row, and only when the new row has no chooseitem cell of
								// its own. An existing value on the new row wins.
								newDeviationsRow.PropertyList.Add(oldDeviationsRow.SearchCellsBasedOnKey("chooseitem"));
							}
						}
					}
					// Sample size follows the same pattern as deviations, moving the text2 cell
					// instead of chooseitem.
					if (current.ContentList.TryGetValue("SizeofSample".Trim().ToUpper(), out objectCollection) && objectCollection.ObjectList.SearchBasedOnKey("SIZEOFSAMPLE-1") != null)
					{
						IObject oldSampleSizeRow = objectCollection.ObjectList.SearchBasedOnKey("SIZEOFSAMPLE-1");
						objectCollection.ObjectList.Remove(oldSampleSizeRow);
						if (objectCollection.ObjectList.Count == 0)
						{
							oldSampleSizeRow.Key = (oldSampleSizeRow.Identifier = "OVERALLQS_AUDITSAMPLEWORKSHEETTESTCONTROLS_9a");
							IObjectProperty idCell = oldSampleSizeRow.SearchCellsBasedOnKey("id");
							if (idCell != null)
							{
								idCell.Value = "OVERALLQS_AUDITSAMPLEWORKSHEETTESTCONTROLS_9a";
							}
							objectCollection.ObjectList.Add(oldSampleSizeRow);
						}
						else
						{
							IObject newSampleSizeRow = objectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_AUDITSAMPLEWORKSHEETTESTCONTROLS_9a");
							if (newSampleSizeRow.SearchCellsBasedOnKey("text2") == null)
							{
								newSampleSizeRow.PropertyList.Add(oldSampleSizeRow.SearchCellsBasedOnKey("text2"));
							}
						}
					}
					// Technique selection follows the same pattern, again moving the chooseitem
					// cell.
					if (current.ContentList.TryGetValue("TechniqueSelection".Trim().ToUpper(), out objectCollection) && objectCollection.ObjectList.SearchBasedOnKey("TECHNIQUESELECTION-1") != null)
					{
						IObject oldTechniqueRow = objectCollection.ObjectList.SearchBasedOnKey("TECHNIQUESELECTION-1");
						objectCollection.ObjectList.Remove(oldTechniqueRow);
						if (objectCollection.ObjectList.Count == 0)
						{
							oldTechniqueRow.Key = (oldTechniqueRow.Identifier = "OVERALLQS_AUDITSAMPLEWORKSHEETTESTCONTROLS_9b");
							IObjectProperty idCell = oldTechniqueRow.SearchCellsBasedOnKey("id");
							if (idCell != null)
							{
								idCell.Value = "OVERALLQS_AUDITSAMPLEWORKSHEETTESTCONTROLS_9b";
							}
							objectCollection.ObjectList.Add(oldTechniqueRow);
						}
						else
						{
							IObject newTechniqueRow = objectCollection.ObjectList.SearchBasedOnKey("OVERALLQS_AUDITSAMPLEWORKSHEETTESTCONTROLS_9b");
							if (newTechniqueRow.SearchCellsBasedOnKey("chooseitem") == null)
							{
								newTechniqueRow.PropertyList.Add(oldTechniqueRow.SearchCellsBasedOnKey("chooseitem"));
							}
						}
					}
					// Each sign-off table is passed, with its old row key and a second string
					// argument, to SetCorrectValueForInTable. The dictionary keys here are already
					// upper-case literals, so no conversion is done.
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
					// The following prior-year tables are each passed to
					// SetCorrectValueForPriorYearText with the column key "answer2". The later
					// groups use other column keys: "chooseitem", "pychange" or "prioryearitem".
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
					// From here the prior-year calls use the "chooseitem" column.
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
					// The control-environment tables and their user-entry twins call
					// SetCorrectValueForPriorYearText with applyToGC set to false. The IT tables
					// further down leave that parameter at its default.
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
					// These IT application and general-control tables use the "pychange" column
					// with applyToGC at its default.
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
					// The product and service line table is looked up three times, once for each
					// column from PSLine1 to PSLine3. The column key changes each time.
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
					// The remaining tables in the loop use the "chooseitem" column, except the
					// service-organisation table at the end.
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
					// The service-organisation change table is the only one that uses the
					// "prioryearitem" column.
					if (current.ContentList.TryGetValue("SERVICEORGPRIORYEARCHANGE", out objectCollection))
					{
						SetCorrectValueForPriorYearText(objectCollection, "prioryearitem");
					}
				}
				// Rows found to be duplicates are collected here and removed only after the
				// foreach below, so the list being walked does not change while it is walked.
				List<IObject> mergedRows = new List<IObject>();
				// This step runs once per call, after all containers, and only on the persisted
				// KBA104 deficiency table. If KBA104 has no persisted table, nothing happens.
				objectCollection = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", "KBA104", TitleID, "InternalControlDeficiencies");
				if (objectCollection != null)
				{
					foreach (IObject deficiencyRow in objectCollection.ObjectList)
					{
						// A fresh list is made for each row, so data read from one row's
						// sourcedata never mixes with another row's.
						DataFlowInformationList dataFlowInformationList = new DataFlowInformationList();
						deficiencyCell = deficiencyRow.SearchCellsBasedOnKey("sourcedata");
						string newKey = string.Empty;
						if (deficiencyCell != null && !string.IsNullOrEmpty(deficiencyCell.Value))
						{
							// Only the first deserialized entry is used. Rows whose sourcedata is
							// empty or missing keep their key.
							dataFlowInformationList.DeSerialize(deficiencyCell.Value);
							dataFlowInfo = dataFlowInformationList[0].SourceData;
							string keySuffix = string.Empty;
							// The key suffix is the container key for the AR
							// test-of-operating-effectiveness row, the fixed text "AUD814" for the
							// JE row, and empty for any other row key. For RowKey
							// "JE_PR_QUESTION_TESTOFOPERATINGEFFECTIVENESS", the negated test is
							// false, so "AUD814" is picked.
							if (dataFlowInfo.RowKey.ToUpper() == "AR_PR_QUESTION_TESTOFOPERATINGEFFECTIVENESS" || dataFlowInfo.RowKey.ToUpper() == "JE_PR_QUESTION_TESTOFOPERATINGEFFECTIVENESS")
							{
								keySuffix = ((!(dataFlowInfo.RowKey.ToUpper() == "JE_PR_QUESTION_TESTOFOPERATINGEFFECTIVENESS")) ? dataFlowInfo.ContainerKey : "AUD814");
							}
							// The old key scheme is the CRC32 of RowID plus the suffix. Only rows
							// whose key still equals that value are re-keyed. A row that is
							// already on another key is left alone, so running the method again
							// changes nothing.
							newKey = Crc32.ComputeCRC(dataFlowInfo.RowID + keySuffix).ToString();
							if (deficiencyRow.Key.IsStringEqual(newKey))
							{
								// The new key is the CRC32 of RowKey plus the suffix. Example:
								// RowID "R1", RowKey "K1" and an empty suffix change the row key
								// from the CRC of "R1" to the CRC of "K1".
								newKey = Crc32.ComputeCRC(dataFlowInfo.RowKey + keySuffix).ToString();
								IObject duplicateRow = objectCollection.ObjectList.SearchBasedOnKey(newKey);
								// If another row already uses the new key, this row takes each of
								// that row's cells. Cells with the same key are overwritten and
								// cells it lacks are added, so the other row's values win. The
								// other row is then queued for removal.
								if (duplicateRow != null)
								{
									foreach (IObjectProperty duplicateCell in duplicateRow.PropertyList)
									{
										if (deficiencyRow.SearchCellsBasedOnKey(duplicateCell.Key) != null)
										{
											deficiencyRow.SearchCellsBasedOnKey(duplicateCell.Key).Value = duplicateCell.Value;
											continue;
										}
										cell = deficiencyRow.PropertyList.CreateObject();
										cell.Key = duplicateCell.Key;
										cell.Value = duplicateCell.Value;
										deficiencyRow.PropertyList.Add(cell);
									}
									mergedRows.Add(duplicateRow);
								}
								// Key and Identifier are set to the same new value, and the id
								// cell, if present, follows them.
								deficiencyRow.Identifier = (deficiencyRow.Key = newKey);
								deficiencyCell = deficiencyRow.SearchCellsBasedOnKey("id");
								if (deficiencyCell != null)
								{
									deficiencyCell.Value = deficiencyRow.Key;
								}
							}
						}
					}
					// When no duplicates were merged, nothing is left to remove. The return only
					// ends the try block, which is the last step of the method.
					if (mergedRows.Count <= 0)
					{
						return;
					}
					// Each merged row is removed by reference, after its cells have already been
					// copied onto the row that took over its key.
					foreach (IObject duplicateRow in mergedRows)
					{
						objectCollection.ObjectList.Remove(duplicateRow);
					}
				}
			}
			catch (Exception ex)
			{
				// The exception is traced and not rethrown, so the caller cannot tell that the
				// migration stopped early.
				GaldalinTrace.WriteException(ex);
			}
		}
	}
}
