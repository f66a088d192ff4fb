/*
 * Keeps risk rows and audit program steps in agreement about which assertions they share. For each
 * audit area of a risk, program steps are linked through each risk row's "pslink" cell. Their
 * assertions are compared with the area's relevant assertions, and the result is written as string
 * flags on the risk row (RefferedAssertions, RefferedAllMatchingAssertions, AssertionNotLinked)
 * and on the step (IsProgramStepRequired). RefreshRisk chooses insert or edit by first searching
 * the financial-level risks and then the assertion risks cached on each overall audit area. All
 * data lives in the shared BinderDataStore; most methods trace exceptions and return a default,
 * while GetRiskObjects and IsRiskExists trace and rethrow.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
	public partial class BaseExtension : IKnowledgeCoachTitleRiskExtension
	{
		#region Risk Update
		/// <summary>
		/// Works one audit area of the risk at a time: it picks the risk rows whose container key
		/// equals the area key, merges the program step links of those rows, refreshes the row's
		/// assertion flags, then recomputes IsProgramStepRequired on each linked step. Any
		/// exception is traced and swallowed, so updates already written to earlier areas or steps
		/// remain in place.
		/// </summary>
		protected virtual void UpdateSpecificRiskrefferedAssertion(RiskDetail riskDetail)
		{
			try
			{
				List<IObject> riskRows = null;
				// This list is reused for every audit area and cleared before each one, so links
				// from one area never leak into the next.
				var allProgramStepList = new DataFlowInformationList();
				var temp = new DataFlowInformationList();
				if (riskDetail != null && riskDetail.RiskRows != null && riskDetail.RiskRows.Count > 0)
				{
					foreach (var auditArea in riskDetail.AuditAreaReleventAssertionList)
					{
						riskRows = riskDetail.RiskRows.FindAll(pred => pred.MainObjectCollection.Container.Key.IsStringEqual(auditArea.AuditArea.Key));
						if (riskRows != null && riskRows.Count > 0)
						{
							//reset the Program Step List which we need to filter for Specific Audit Area
							allProgramStepList.Clear();
							//Search for the Risk Rows in the Struture for specific Audit Area
							foreach (var riskRow in riskRows)
							{

								// Rows whose pslink cell is empty add no steps. If every row in
								// the area is like that, the flags are reset instead.
								if (!string.IsNullOrEmpty(riskRow.SearchCellsBasedOnKey("pslink").SourceData))
								{
									temp = new DataFlowInformationList();
									// The pslink text deserializes into link entries. Each entry
									// names a workpaper instance, a container key and a row key,
									// and all three are used below to find the step.
									temp.DeSerialize(riskRow.SearchCellsBasedOnKey("pslink").SourceData);
									allProgramStepList.AddRange(temp);
								}
							}
							if (allProgramStepList != null && allProgramStepList.Count > 0)
							{
								//Update the Existing Assertions form the Program Step
								UpdateAssertionsForSpecificAuditArea(riskDetail, allProgramStepList);
								//Update Program Step is Required
								foreach (DataFlowInformation dfi in allProgramStepList)
								{
									// This is an indexer lookup. A link to a workpaper instance
									// that is not in the store throws, and the catch below stops
									// the whole update.
									WorkpaperDataStore workPaperDataStore = BinderDataStore.WorkpaperDataStores[dfi.SourceData.WorkpaperInstanceID];

									IObjectAuditProgramContainer tempContainer =
										BinderDataStore.GetAuditProgramContainerList(workPaperDataStore.DataBindingInfo.MajorContainerList).GetContainerByKey(workPaperDataStore.TitleID, dfi.SourceData.ContainerKey) as IObjectAuditProgramContainer;

									if (tempContainer != null)
									{
										IObjectCollection psCollection = tempContainer.GetContent("ProgramSteps");

										if (psCollection != null)
										{
											IObject temppsObject = psCollection.ObjectList.SearchBasedOnKey(dfi.SourceData.RowKey);

											// Financial-level risks never change
											// IsProgramStepRequired here. Only the assertion flags
											// on the risk row are refreshed for them.
											if (riskDetail.RiskLevelType != RiskType.FinancialLevelRisk)
											{
												if (temppsObject != null)
												{
													// The flag is stored as the string "True" or "False"
													// produced by bool.ToString.
													temppsObject.PropertyList.SearchBasedOnKey("IsProgramStepRequired").Value = HasAssertionsInRisk(riskDetail, null, temppsObject).ToString();

												}
											}
										}
									}
								}
							}
							else
							{
								// Rest the Flags in current Rows
								ResetTheFlagProperties(riskRows);
							}
						}
					}
				}
			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);
			}
		}

		/// <summary>
		/// Sets the risk row's flags from the linked steps. For example, if the referred assertions
		/// are "A,B" and the steps carry only "A", the result is RefferedAssertions "True",
		/// RefferedAllMatchingAssertions "False" and AssertionNotLinked "B". If there are no links,
		/// every row of the risk is reset to the defaults.
		/// </summary>
		protected virtual void UpdateAssertionsForSpecificAuditArea(RiskDetail riskDetail, DataFlowInformationList psLinkItems)
		{
			try
			{
				string[] assertions = null;
				bool isRefferedAssertionFlag = false;
				bool isRefferedAllMatchingAssertions = true;
				IObject riskRow = null;
				IObjectAuditProgramContainer auditProgram = null;

				if (riskDetail != null)
				{
					if (psLinkItems != null && psLinkItems.Count > 0)
					{
						var allStepAssertions = new List<string>();
						var refferedAssertions = new List<string>();
						var notLinkedAssertions = new List<string>();

						//Get the all assertions from the steps based on the crossmapping link.
						foreach (var step in psLinkItems)
						{
							WorkpaperDataStore workPaperDataStore = BinderDataStore.WorkpaperDataStores[step.SourceData.WorkpaperInstanceID];

							#region Get AuditProgam
							if (BinderDataStore.GetAuditProgramContainerList(workPaperDataStore.DataBindingInfo.MajorContainerList) != null)
							{
								// Resolves the audit program container named by the step's
								// container key, inside the workpaper's major container list.
								auditProgram =
									BinderDataStore.GetAuditProgramContainerList(workPaperDataStore.DataBindingInfo.MajorContainerList).GetContainerByKey(workPaperDataStore.TitleID, step.SourceData.ContainerKey) as IObjectAuditProgramContainer;
							}
							#endregion

							#region Get referred AuditArea
							// The audit areas whose key matches this audit program supply their
							// relevant assertions as comma-separated text. Because this runs once
							// per step, the same assertion can be added several times; duplicates
							// are removed before AssertionNotLinked is written.
							foreach (var auditAreaAssert in riskDetail.AuditAreaReleventAssertionList)
							{
								if (auditAreaAssert.AuditArea != null && auditAreaAssert.AuditArea.Key.IsStringEqual(auditProgram.Key))
								{
									refferedAssertions.AddRange(auditAreaAssert.GetReleventAssertionsText().Split(',').ToList());
								}
							}
							#endregion

							#region Getting Assertions from cross mapped program step
							if (auditProgram.CachedProgramSteps.ObjectList.Count > 0)
							{
								IObject assertionObject = auditProgram.CachedProgramSteps.ObjectList.SearchBasedOnKey(step.SourceData.RowKey);

								if (assertionObject != null)
								{
									IObjectProperty objectProperty = assertionObject.SearchCellsBasedOnKey("Assertion");
									if (objectProperty != null && !string.IsNullOrEmpty(objectProperty.Value))
									{
										// Step assertions are split on Constants.FloatieSeparator,
										// while referred assertions are split on commas. The two
										// formats differ.
										assertions = objectProperty.Value.Split(Constants.FloatieSeparator);
										allStepAssertions.AddRange(assertions.ToList());
									}
								}
							}
							#endregion


						}

						// The risk row is chosen with the audit program found for the last step in
						// the loop. It is the first row whose container key matches that program.
						riskRow = riskDetail.RiskRows.FirstOrDefault(pred => pred.MainObjectCollection.Container.Key.IsStringEqual(auditProgram.Key));

						#region Update Audit Level Not linked and Not Present Assertions Flag

						// Checking which assertions are linked against the cross mapped assertions
						foreach (var assertText in refferedAssertions)
						{
							// The match test is delegated to CommonFunctions.ContainsValue. Each
							// referred assertion either raises the "some matched" flag or is
							// collected as not linked.
							if (!CommonFunctions.ContainsValue(assertText, allStepAssertions))
							{
								isRefferedAllMatchingAssertions = false;
								notLinkedAssertions.Add(assertText);
							}
							else
							{
								isRefferedAssertionFlag = true;
							}
						}

						if (riskRow != null)
						{
							riskRow.GetObjectProperty("RefferedAssertions").Value = isRefferedAssertionFlag.ToString();
							// When nothing matched, all-matching is reported as "True". As a
							// result, "False" appears only when at least one referred assertion
							// matched and at least one did not.
							riskRow.GetObjectProperty("RefferedAllMatchingAssertions").Value = isRefferedAssertionFlag ? isRefferedAllMatchingAssertions.ToString() : bool.TrueString;

							if (!isRefferedAllMatchingAssertions)
							{
								// Removes duplicates while keeping the order in which assertions
								// were first seen, before the list is joined into a single string.
								var addList = new List<string>();
								foreach (var text in notLinkedAssertions)
								{
									if (!addList.Contains(text))
									{
										addList.Add(text);
									}
								}

								var notLinkedAssertionString = CommonFunctions.ConvertListToString(addList);
								riskRow.GetObjectProperty("AssertionNotLinked").Value = notLinkedAssertionString;
							}
							else
							{
								riskRow.GetObjectProperty("AssertionNotLinked").Value = string.Empty;
							}
						}
						#endregion
					}
					else
					{
						// With no links at all, every row of the risk is reset, not only the rows
						// of one audit area.
						ResetTheFlagProperties(riskDetail);
					}
				}
			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);
			}
		}

		/// <summary>
		/// Reset all the Flags in Risk Row Object
		/// </summary>
		/// <param name="riskDetail">An instances of <see cref="RiskDetail"/> to get the risk details.</param>
		protected virtual void ResetTheFlagProperties(RiskDetail riskDetail)
		{
			try
			{
				// Only a null row list is guarded here. Any failure inside the private overload is
				// traced by this catch.
				if (riskDetail.RiskRows != null)
				{
					ResetTheFlagProperties(riskDetail.RiskRows);
				}
			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);
			}
		}

		/// <summary>
		/// Reset the Flags in the given Risk Row Objects; failures are left to the caller.
		/// </summary>
		/// <param name="riskRows">The risk rows to reset.</param>
		private void ResetTheFlagProperties(List<IObject> riskRows)
		{
			// The defaults are "True", "True" and an empty string, which is the same state a fully
			// matched row gets.
			foreach (IObject riskRow in riskRows)
			{
				// To make it to Process any validations related to reffered Assertions
				riskRow.GetObjectProperty("RefferedAssertions").Value = bool.TrueString;
				riskRow.GetObjectProperty("RefferedAllMatchingAssertions").Value = bool.TrueString;
				riskRow.GetObjectProperty("AssertionNotLinked").Value = string.Empty;
			}
		}

		/// <summary>
		/// Updates the program step is required.
		/// </summary>
		/// <param name="riskDetail">The risk detail.</param>
		protected virtual void UpdateProgramStepForRelavaltAssertion(RiskDetail riskDetail)
		{
			// Reads the risk's ProgarmStepLink items directly, rather than deserializing pslink
			// cells. For each linked step it finds in the ProgramSteps content of its container,
			// it recomputes IsProgramStepRequired with HasAssertionsInRisk.
			try
			{
				IObjectAuditProgramContainer auditProgram = null;
				if (riskDetail != null)
				{
					foreach (ProgarmStepLinkItems progLinkItem in riskDetail.ProgarmStepLink)
					{
						// A link whose workpaper instance is missing from the store throws. The
						// exception is traced, and the remaining links are skipped.
						WorkpaperDataStore workPaperDataStore = BinderDataStore.WorkpaperDataStores[progLinkItem.WorkPaperInstanceID];

						if (BinderDataStore.GetAuditProgramContainerList(workPaperDataStore.DataBindingInfo.MajorContainerList) != null)
						{
							auditProgram =
								BinderDataStore.GetAuditProgramContainerList(workPaperDataStore.DataBindingInfo.MajorContainerList).GetContainerByKey(workPaperDataStore.TitleID, progLinkItem.ContainerKey) as IObjectAuditProgramContainer;

							if (auditProgram != null)
							{
								IObjectCollection progIncludedProgramSteps = auditProgram.GetContent("ProgramSteps");
								if (progIncludedProgramSteps != null)
								{

									IObject temppsObject = progIncludedProgramSteps.ObjectList.SearchBasedOnKey(progLinkItem.Id);
									//Program Step is Required - Update
									if (riskDetail.RiskLevelType != RiskType.FinancialLevelRisk)
									{
										if (temppsObject != null)
										{
											temppsObject.PropertyList.SearchBasedOnKey("IsProgramStepRequired").Value = HasAssertionsInRisk(riskDetail, null, temppsObject).ToString();
										}
									}
								}
							}
						}
					}
				}
			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);
			}
		}

		/// <summary>
		/// Has assertions in relevant assertion.
		/// </summary>
		/// <param name="objectProperty">The object property.</param>
		/// <returns>
		/// <c>true</c> if yes; otherwise false.
		/// </returns>
		protected virtual bool HasAssertionsInRelevantAssertion(IObjectProperty objectProperty, IObject programStepObject)
		{
			// Takes the property's container as a workpaper and resolves its audit program
			// container from the workpaper's major container list and title. It reads that
			// container's RelevantAssertion content and the step's "assertion" cell as a list,
			// then defers to the list overload. A failed cast or lookup is traced and yields
			// false.
			try
			{
				List<string> programStepAssertions = null;
				IObjectCollection relevantAssertionCollection = null;
				string workpaperTitleId = string.Empty;
				workpaperTitleId = ((IWorkpaperInfo)objectProperty.MainObjectCollection.Container).DataBindingInfo.MajorContainerList;
				relevantAssertionCollection = ((IObjectAuditProgramContainer)BinderDataStore.GetAuditProgramContainerList(workpaperTitleId)
					.GetContainerByKey(((IWorkpaperInfo)objectProperty.MainObjectCollection.Container).TitleID, objectProperty.MainObjectCollection.Container.Key)).GetContent("RelevantAssertion");
				programStepAssertions = CommonFunctions.ConvertStringValueToList(programStepObject.SearchCellsBasedOnKey("assertion").Value);
				return HasAssertionsInRelevantAssertion(programStepAssertions, relevantAssertionCollection);
			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);
			}
			return false;
		}

		/// <summary>
		/// Has assertions in relevant assertion.
		/// </summary>
		/// <param name="programStepAssertions">The program step assertions.</param>
		/// <param name="relevantAssertionCollection">An instances of <see cref="IObjectCollection"/> relevant assertion collection.</param>
		/// <returns>An Boolean Success flag.</returns>
		protected virtual bool HasAssertionsInRelevantAssertion(List<string> programStepAssertions, IObjectCollection relevantAssertionCollection)
		{
			// Collects the Description of each relevant assertion whose Visible cell is "true",
			// ignoring case and surrounding spaces. It returns true when any step assertion is
			// found among them. For example, step ["Existence"] against visible
			// ["Existence","Completeness"] gives true.
			try
			{
				var relevantAssertions = new List<string>();
				if (relevantAssertionCollection != null && relevantAssertionCollection.ObjectList != null && relevantAssertionCollection.ObjectList.Count > 0)
				{
					foreach (IObject obj in relevantAssertionCollection.ObjectList)
					{
						if (obj != null)
						{
							IObjectProperty currentProperty = obj.SearchCellsBasedOnKey("Visible");
							if (currentProperty != null && currentProperty.Value.Trim().ToUpper().Equals(bool.TrueString.ToUpper()))
							{
								IObjectProperty description = obj.SearchCellsBasedOnKey("Description");
								if (description != null)
								{
									relevantAssertions.Add(description.Value);
								}
							}
						}
					}
				}

				// A step with no assertions counts as matching and returns true. Only a step that
				// has assertions, none of them relevant, returns false.
				if (programStepAssertions != null && programStepAssertions.Count > 0)
				{
					foreach (var assertVal in programStepAssertions)
					{
						if (CommonFunctions.ContainsValue(assertVal, relevantAssertions))
						{
							return true;
						}
					}
				}
				else
				{
					return true;
				}
			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);
			}
			return false;
		}

		/// <summary>
		/// Has Assertions in Risk
		/// </summary>
		/// <param name="riskDetail">Risk detail</param>
		/// <param name="programStepData">Program Step Data</param>
		/// <returns>Boolean </returns>
		protected virtual bool HasAssertionsInRisk(RiskDetail riskDetail, IProgramStepData programStepData, IObject programStepObjectData)
		{
			// Only assertion-level risks are tested. A null risk or any other risk level returns
			// true, so the step is treated as required.
			try
			{
				string[] tempAssertions = null;
				if (riskDetail != null && riskDetail.RiskLevelType == RiskType.AssertionLevelRisk)
				{
					var stepAssertions = new List<string>();
					if (programStepObjectData != null)
					{
						var tempObject = programStepObjectData.PropertyList.SearchBasedOnKey("assertion");
						if (tempObject != null && !string.IsNullOrEmpty(tempObject.Value))
						{
							// The step's "assertion" cell is split on Constants.FloatieSeparator.
							// An empty cell leaves the list empty, and the method then returns
							// false for an assertion-level risk.
							stepAssertions = tempObject.Value.Split(Constants.FloatieSeparator).ToList();
						}
					}

					foreach (AuditAreaReleventAssertion relevantText in riskDetail.AuditAreaReleventAssertionList)
					{
						// Each audit area's relevant assertions come as comma-separated text. The
						// method returns true at the first step assertion found in any area,
						// checking areas in list order.
						tempAssertions = relevantText.GetReleventAssertionsText().Split(',');

						foreach (var stepValue in stepAssertions)
						{
							if (CommonFunctions.ContainsValue(stepValue, tempAssertions))
							{
								return true;
							}
						}
					}
				}
				else
				{
					return true;
				}
			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);
			}

			return false;
		}
		#endregion

		#region Assertion Level Risk

		/// <summary>
		/// Refreshes the risk.
		/// </summary>
		/// <param name="riskDetail">The risk detail.</param>
		protected virtual void RefreshRisk(RiskDetail riskDetail)
		{
			try
			{
				// Existence is checked once, before any branch. A risk whose level is neither
				// assertion nor financial is only looked up and then left alone.
				bool isPresent = IsRiskExists(riskDetail.Id);
				if (riskDetail.RiskLevelType == RiskType.AssertionLevelRisk)
				{
					if (!isPresent)
					{
						if (string.IsNullOrEmpty(riskDetail.Id))
						{
							// A new GUID is assigned only when inserting a risk that has no Id.
							// Existing Ids are kept, even when they were not found.
							riskDetail.Id = Guid.NewGuid().ToString();
						}

						InsertAssertionLevelRisk(riskDetail);
					}
					else
					{
						EditAssertionLevelRisk(riskDetail);
					}
				}

				if (riskDetail.RiskLevelType == RiskType.FinancialLevelRisk)
				{
					if (!isPresent)
					{
						if (string.IsNullOrEmpty(riskDetail.Id))
						{
							riskDetail.Id = Guid.NewGuid().ToString();
						}

						InsertFinancialLevelRisk(riskDetail);
					}
					else
					{
						EditFinancialLevelRisk(riskDetail);
					}
				}
			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);
			}
		}

		/// <summary>
		/// Gets the risk objects.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <returns>List of Risk objects</returns>
		protected virtual List<IObject> GetRiskObjects(string id)
		{
			// Searches the financial-level risks first and returns at most that one match. Only if
			// none is found does it look through the cached assertion risks of every overall audit
			// area, adding up to one match per area. An empty list means no risk matched.
			try
			{
				List<IObject> iObject = new List<IObject>();
				IObject tempObject = null;

				IObjectCollection finanCollection = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");
				if (finanCollection != null && finanCollection.ObjectList.Count > 0)
				{
					//Search based on the Risk Id
					tempObject = finanCollection.ObjectList.SearchBasedOnKey(id);

					if (tempObject != null)
					{
						iObject.Add(tempObject);
					}
				}

				if (iObject.Count == 0)
				{
					ContainerList containerList = BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST");
					IObjectCollection overAllAuditArea = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
					IObjectAuditProgramContainer auditArea = null;

					foreach (IObject currentAudit in overAllAuditArea.ObjectList)
					{
						auditArea = containerList.GetContainerByKey(TitleID, currentAudit.Key) as IObjectAuditProgramContainer;

						if (auditArea != null)
						{
							// Check with Id -> Streaight 
							tempObject = auditArea.CachedAssertionRisk.ObjectList.SearchBasedOnKey(id);

							// A risk may be stored under a different row key, so the RiskId cell
							// is tried as a second match.
							if (tempObject == null)
							{
								//Try to match with RiskID Property
								tempObject = auditArea.CachedAssertionRisk.ObjectList.FirstOrDefault(pred =>

									pred.SearchCellsBasedOnKey("RiskId").Value.IsStringEqual(id));
							}

							if (tempObject != null)
							{
								iObject.Add(tempObject);
							}
						}
					}
				}

				return iObject;

			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);
				// The exception is traced and then thrown again, so callers of this method must
				// handle failures themselves.
				throw exception;
			}
		}

		/// <summary>
		/// Determines whether [is risk exists] [the specified id].
		/// </summary>
		/// <param name="id">The id.</param>
		/// <returns>An Boolean flag</returns>
		protected virtual bool IsRiskExists(string id)
		{
			// Uses the same search order as GetRiskObjects, but returns at the first hit instead
			// of collecting matches.
			try
			{
				IObject tempObject = null;

				IObjectCollection finanCollection = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");
				if (finanCollection != null && finanCollection.ObjectList.Count > 0)
				{
					//Search based on the Risk Id
					tempObject = finanCollection.ObjectList.SearchBasedOnKey(id);

					if (tempObject != null)
					{
						return true;
					}
				}

				ContainerList containerList = BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST");
				IObjectCollection overAllAuditArea = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
				IObjectAuditProgramContainer auditArea = null;

				foreach (IObject currentAudit in overAllAuditArea.ObjectList)
				{
					auditArea = containerList.GetContainerByKey(TitleID, currentAudit.Key) as IObjectAuditProgramContainer;

					// Audit areas with no cached assertion risks are skipped before either match
					// is tried.
					if (auditArea != null && auditArea.CachedAssertionRisk.ObjectList.Count > 0)
					{
						// Check with Id -> Streaight 
						tempObject = auditArea.CachedAssertionRisk.ObjectList.SearchBasedOnKey(id);

						if (tempObject == null)
						{
							//Try to match with RiskID Property
							tempObject = auditArea.CachedAssertionRisk.ObjectList.FirstOrDefault(pred =>

								pred.SearchCellsBasedOnKey("RiskId").Value.IsStringEqual(id));
						}

						if (tempObject != null)
						{
							return true;
						}

					}
				}

				return false;
			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);
				// As in GetRiskObjects, the error is traced and thrown again. RefreshRisk's catch
				// therefore stops both the insert and the edit when the lookup fails.
				throw exception;
			}
		}
		#endregion

	}
}
