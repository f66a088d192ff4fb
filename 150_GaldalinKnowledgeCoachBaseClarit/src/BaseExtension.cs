/*
 * Maps upper-case rule keys to handler delegates, so that binding commands and diagnostic
 * generation can be dispatched by name, and copies an edited cell value from a source row into a
 * target collection of the binder. The constructor registers the binding-command rules and then
 * calls the overridable DiagnosticsRules to register the diagnostic rules into the same
 * dictionary. SetupBinderDataStore stores the binder and title, and TargetContentKey names the
 * collection that AddUpdateObjectData writes into. Both must be set before AddUpdateObjectData is
 * called. That method finds or creates the row matching the source row's key, updates one cell,
 * and records a master data-flow link back to the source workpaper.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Galdalin.CommonLibrary;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
	/// <summary> 
	/// Clarity Base Extension
	/// </summary> 
	public partial class BaseExtension : IKnowledgeCoachTitleExtension4, IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
	{
		/// <summary>
		/// Public key name, so code outside the class can refer to the table-level
		/// unanswered-question diagnostics rule without repeating the literal.
		/// </summary>
		public const string TableLevelDiagnosticsRuleKey = "TableLevelUnAnsweredQuestionDiagnostics";
		/// <summary>
		/// These protected strings are diagnostic type labels (unnecessary or missing workpaper,
		/// incomplete risk, unanswered question, potential error) shared with derived extensions.
		/// </summary>
		protected const string UnNecessaryWorkPapertype = "Workpaper Unnecessary";
		protected const string MissingWorkPapertype = "Workpaper Missing";
		protected const string RiskInComplete = "Risk Incomplete";
		protected const string UnansweredQuestion = "Question Unanswered";
		protected const string PotentialError = "Potential Error";
		/// <summary>
		/// Protected cache of workpaper definitions for the title, open to derived code.
		/// </summary>
		protected BaseWorkpaperDefinitionList CachedTitleWorkpaperDefinations;
        // A dictionary to hold the extension rules
        private Dictionary<string, Action<object[]>> m_ExtensionRuleList = new Dictionary<string, Action<object[]>>();		
		/// <summary>
		/// Returns the live dictionary rather than a copy, so callers that add or remove entries
		/// change what this instance dispatches. Lookups use the default case-sensitive comparer,
		/// so keys must match the upper-case spelling used at registration.
		/// </summary>
		public Dictionary<string, Action<object[]>> ExtensionRuleList
		{
			get { return m_ExtensionRuleList; }
		}
		/// <summary>
		/// Each extension instance gets its own ClarityMapHelper, created when the object is
		/// constructed.
		/// </summary>
		private ClarityMapHelper m_MapHelper = new ClarityMapHelper();
		/// <summary>
		/// ctor for BaseExtension
		/// </summary>
		public BaseExtension()
		{
			#region Clarity BindingCommand Rules
			// Dictionary.Add throws ArgumentException on a duplicate key, so every key registered
			// here and in DiagnosticsRules must be unique. A repeated key makes the constructor
			// itself fail. Each delegate takes an object[] whose layout is set by the handler it
			// points to.
			m_ExtensionRuleList.Add("DELETESPECIALIST", DeleteSpecialist);
			m_ExtensionRuleList.Add("DELETESERVICEORGANIZATION", DeleteServiceOrganization);
			m_ExtensionRuleList.Add("DELETEOTHERAUDITORS", DeleteOtherAuditors);
			m_ExtensionRuleList.Add("REFRESHCONTROLDEFICIENCYFLOW", RefreshControlDeficiencyFlow);
			m_ExtensionRuleList.Add("REFRESHBASICITCONTROLSFLOW", RefreshBasicITcontrolsFlow);
			m_ExtensionRuleList.Add("REFRESHFLOWPROGDEVANDCHANGE", RefreshFlowProgDevandChange);
			m_ExtensionRuleList.Add("REFRESHAPPROPRIATEFINDINGS", RefreshAppropriateFindings);
			m_ExtensionRuleList.Add("REFRESHSPECIALISTOBJECTIVITY", RefreshSpecialistObjectivity);
			m_ExtensionRuleList.Add("REFRESHFLOWBASEDONNOANSWER", RefreshFlowBasedOnNoAnswer);
			m_ExtensionRuleList.Add("REFRESHFLOWCONOBJIDENTANDEFFEC", RefreshFlowConobjidentandeffec);
			m_ExtensionRuleList.Add("REFRESHSIGFLOWREVIEWANSWER", RefreshSigFlowReviewAnswer);
			m_ExtensionRuleList.Add("REFRESHFINDINGFLOWBASEDONCTRLDEF", RefreshFindingFlowBasedOnCtrlDef);
			m_ExtensionRuleList.Add("REFRESHFINDINGFLOWBASEDONOTHERMATTER", RefreshFindingFlowBasedOnOtherMatter);
			m_ExtensionRuleList.Add("REFRESHFINDINGFLOWBASEDONSIGNIFICANTMATTER", RefreshFindingFlowBasedOnSignificantMatter);
			m_ExtensionRuleList.Add("REFRESHFLOWIAFRELEVANCYSELECTION", RefreshFlowIAFRelevancySelection);
			m_ExtensionRuleList.Add("REFRESHTARGET", RefreshTarget);
			m_ExtensionRuleList.Add("REFRESHBASICITCONTROLS", RefreshBasicITControls);
			m_ExtensionRuleList.Add("REFRESHFLOWOPERATIONSANDLOGICAL", RefreshFlowOperationsandLogical);
			m_ExtensionRuleList.Add("REFRESHPRIORYEARSIGNIFICANTCHANGE", RefreshPriorYearSignificantChange);
			m_ExtensionRuleList.Add("REFRESHOTHERAUDITORSSPECIFIC", RefreshOtherAuditorsSpecific);
			m_ExtensionRuleList.Add("REFRESHSERVICEORGSPECIFIC", RefreshServiceOrgSpecific);
			m_ExtensionRuleList.Add("REFRESHRISKRELATEDSPECIFICRISKS", RefreshRiskRelatedSpecificrisks);
			m_ExtensionRuleList.Add("REFRESHRISKRELATEDDATA", RefreshRiskRelatedData);
			m_ExtensionRuleList.Add("REFRESHFINDINGSFLOWFINANCIALRISK", RefreshFindingsFlowFinancialRisk);
			m_ExtensionRuleList.Add("REFRESHFINDINGSFLOWASSERTIONRISK", RefreshFindingsFlowAssertionRisk);
			m_ExtensionRuleList.Add("REFRESHFINDINGSFLOW", RefreshFindingsFlow);
			m_ExtensionRuleList.Add("REFRESHINTERNALCONTROLDEF", RefreshInternalControlDef);
			m_ExtensionRuleList.Add("REFRESHRISKRELATEDFLOW", RefreshRiskRelatedFlow);
			m_ExtensionRuleList.Add("REFRESHSIGNIFICANTFINDINGS", RefreshSignificantFindings);
			m_ExtensionRuleList.Add("REFRESHOTHERMATTERCONCLUSION", RefreshOtherMatterConclusion);
			m_ExtensionRuleList.Add("REFRESHSCOPINGFLOW", RefreshScopingFlow);
			m_ExtensionRuleList.Add("REFRESHPRODUCTSERVICEFLOW", RefreshProductServiceFlow);
			m_ExtensionRuleList.Add("REFRESHAUDITAREARELEVANTFLOWBASEDONSCOPING", RefreshAuditAreaRelevantFlowBasedOnScoping);
			m_ExtensionRuleList.Add("REFRESHAUDITSOURCES", RefreshAuditSources);
			m_ExtensionRuleList.Add("REMOVEALLOBJECTSFROMUNNECCESSARYCOLLECTION", RemoveAllObjectsFromUnneccessaryCollection);
			m_ExtensionRuleList.Add("REFRESHRISKINSOURCEUSERENTRY", RefreshRiskInSourceUserEntry);
			m_ExtensionRuleList.Add("ISAPPLICABLEPROPERTYCHANGE", IsApplicablePropertyChange);
			m_ExtensionRuleList.Add("PRIORCHANGEFLOW", PriorChangeFlow);
			m_ExtensionRuleList.Add("PRIORCHANGESFLOW", PriorChangesFlow);
			m_ExtensionRuleList.Add("CHANGETYPEOFFINDINGS", ChangeTypeOfFindings);
			m_ExtensionRuleList.Add("CHANGEDESCRIPTIONOFFINDINGS", ChangeDescriptionOfFindings);
			m_ExtensionRuleList.Add("RESULTRESETVALUES", ResultResetValues);
			m_ExtensionRuleList.Add("FLOWAPPLICATIONNAME", FlowApplicationName);
			m_ExtensionRuleList.Add("BUSSINUSSDREFORDIAGNOSTICSNOTIFICATIONDISPATCHER", BussinussDREforDiagnosticsNotificationDispatcher);
			m_ExtensionRuleList.Add("FLOWCONTROLDEFICIENCIESDESCRIPTION", FlowControlDeficienciesDescription);
			m_ExtensionRuleList.Add("FLOWENTITYCONTROLSTOCONTROLDEFICIENCY", FlowEntityControlsToControlDeficiency);
			m_ExtensionRuleList.Add("FLOWCONTROLDEFICIENCY", FlowControlDeficiency);
			m_ExtensionRuleList.Add("SETDEFAULTVALUEFORASSERTION", SetDefaultValueForAssertion);
			m_ExtensionRuleList.Add("FLOWSIGNIFICANTFRAUDRISKDESCRIPTION", FlowSignificantFraudRiskDescription);
			m_ExtensionRuleList.Add("FLOWINHERENTRISKOVERALLRESPONSE", FlowInherentRiskOverAllResponse);
			m_ExtensionRuleList.Add("FLOWCONTROLDEFICIENCYNOTEFFECTIVE", FlowControlDeficiencyNotEffective);
			m_ExtensionRuleList.Add("REFRESHFINRISKSUMMARY", RefreshFinRiskSummary);
			m_ExtensionRuleList.Add("FLOWCONTROLDEFICIENCYEFFECTIVENESS", FlowControlDeficiencyEffectiveness);
			m_ExtensionRuleList.Add("FLOWCONTROLDEFICIENCYEFFECTIVENESSLOGICAL", FlowControlDeficiencyEffectivenessLogical);
			m_ExtensionRuleList.Add("FLOWCONTROLDEFICIENCYSOUNDINTEGRITYANDETHICAL", FlowControlDeficiencySoundIntegrityAndEthical);
			m_ExtensionRuleList.Add("FLOWOPERATINGEFFECTIVESSTOCONTROLDEFICIENCY", FlowOperatingeffectivessToControlDeficiency);
			m_ExtensionRuleList.Add("FLOWOTHERMATTERFROMITCONTROLS", FlowOtherMatterfromITControls);
			m_ExtensionRuleList.Add("FLOWSIGNIFICANTFINDINGISSUE", FlowSignificantFindingIssue);
			m_ExtensionRuleList.Add("FLOWIAFRELEVANCYSELECTION", FlowIAFRelevancySelection);
			m_ExtensionRuleList.Add("FLOWOTHERMATTERFROMENTITYCONTROLS", FlowOtherMatterfromEntityControls);
			m_ExtensionRuleList.Add("FLOWRECONCILIATIONACCOUNTFORCTRLIMPLEMENT", FlowReconciliationAccountforCtrlImplement);
			m_ExtensionRuleList.Add("FLOWRECONCILIATIONACCOUNT", FlowReconciliationAccount);
			m_ExtensionRuleList.Add("FLOWSUBSTANTIVEANALYTICALPROC", FlowSubstantiveAnalyticalProc);
			m_ExtensionRuleList.Add("FLOWSIGNIFICANTFRAUDRISKFORCTRLIMPLEMENT", FlowSignificantFraudRiskforCtrlImplement);
			m_ExtensionRuleList.Add("FLOWRISKRELATEDCONTROLNOTDESIGNED", FlowRiskRelatedControlNotDesigned);
			m_ExtensionRuleList.Add("CHANGEREVIEWOPTION", ChangeReviewOption);
			m_ExtensionRuleList.Add("FLOWSUBSTANTIVEANALYTICALPROCDESCRIPTION", FlowSubstantiveAnalyticalProcDescription);
			m_ExtensionRuleList.Add("FLOWDIFFERENCESOFOPINION", FlowDifferencesOfOpinion);
			m_ExtensionRuleList.Add("CHANGEFROMINTERNALCONTROLDEFICIENCY", ChangeFromInternalControlDeficiency);
			m_ExtensionRuleList.Add("TAILORINGQUESTIONAUDITAREAANSWERFLOW", TailoringQuestionAuditAreaAnswerFlow);
			m_ExtensionRuleList.Add("FLOWEVALUATEORDERDESCNTRLDEFICIENCY", FlowEvaluateOrderDesCntrlDeficiency);
			m_ExtensionRuleList.Add("FLOWEVALUATEDESIGNED", FlowEvaluateDesigned);
			m_ExtensionRuleList.Add("SETFLOWFORBASICINFO", SetFlowForBasicInfo);
			m_ExtensionRuleList.Add("FLOWRISKRELATEDSPECIFICRISKSPROPVALUES", FlowRiskRelatedSpecificrisksPropValues);
			m_ExtensionRuleList.Add("FLOWSIGDISCLOSURESPROPERTYVALUES", FlowSigDisclosuresPropertyValues);
			m_ExtensionRuleList.Add("DELETEIMPLEMENTENTLEVELCTRL", DeleteImplementEntLevelCtrl);
			m_ExtensionRuleList.Add("DELETEBASICITCONTROLSUSERENTRY", DeleteBasicITcontrolsUserEntry);
			m_ExtensionRuleList.Add("DELETEIMPLEMENTITCONTROLS", DeleteImplementITcontrols);
			m_ExtensionRuleList.Add("DELETECONTROLDEFICIENCIESCOMPENSATING", DeleteControldeficienciescompensating);
			m_ExtensionRuleList.Add("DELETEINTERNALCTRLFROMSIGMATTER", DeleteInternalCtrlFromSigMatter);
			m_ExtensionRuleList.Add("DELETEAPPLICATIONNAME", DeleteApplicationName);
			m_ExtensionRuleList.Add("DELETEMATERIALMISSTATEMENTRISK", DeleteMaterialMisstatementRisk);
			m_ExtensionRuleList.Add("DELETECONTROLDEFICIENCY", DeleteControlDeficiency);
			m_ExtensionRuleList.Add("DELETEBASICITCONTROLS", DeleteBasicITControls);
			m_ExtensionRuleList.Add("DELETESIGNIFICANTFINDINGS", DeleteSignificantFindings);
			m_ExtensionRuleList.Add("DELETECONTROLDEFICIENCYSOUNDINTEGRITYANDETHICAL", DeleteControlDeficiencySoundIntegrityAndEthical);
			m_ExtensionRuleList.Add("DELETEAUDITORRELATEDCONTENT", DeleteAuditorRelatedContent);
			m_ExtensionRuleList.Add("DELETESPECIALISTNAME", DeleteSpecialistName);
			m_ExtensionRuleList.Add("DELETERECONCILIATIONPROCESSRELATEDCONTENT", DeleteReconciliationProcessRelatedContent);
			m_ExtensionRuleList.Add("DELETEFINDINGUSERENTRY", DeleteFindingUserEntry);
			m_ExtensionRuleList.Add("DELETESCOPINGRELATEDCONTENT", DeleteScopingRelatedContent);
			m_ExtensionRuleList.Add("DELETERISKRELATEDSPECIFICRISKS", DeleteRiskRelatedSpecificrisks);
			m_ExtensionRuleList.Add("DELETESUBSTANTIVEANALYTICALRELATEDCONTENT", DeleteSubstantiveAnalyticalRelatedContent);
			m_ExtensionRuleList.Add("DELETEPRODUCTORSERVICELINEHEADER", DeleteProductOrServiceLineHeader);
			m_ExtensionRuleList.Add("DELETESIGNIFICANTCHANGEFROMPRIORYEAR", DeleteSignificantChangeFromPrioryear);
			m_ExtensionRuleList.Add("MNGDELETESPECIALISTNAME", MngDeleteSpecialistName);
			m_ExtensionRuleList.Add("INSERTFROMUSERENTRYROW", InsertFromUserEntryRow);
			m_ExtensionRuleList.Add("CHANGESPECIALISTOBJECTIVITY", ChangeSpecialistObjectivity);
			m_ExtensionRuleList.Add("CHANGEFORMANDCONTENT", ChangeFormAndContent);
			m_ExtensionRuleList.Add("INSERTPRODUCTORSERVICELINESUMMARY", InsertProductOrServiceLineSummary);
			m_ExtensionRuleList.Add("INSERTSIGNIFICANTCHANGEFORPRODUCTSERVICELINE", InsertSignificantChangeForProductServiceLine);
			m_ExtensionRuleList.Add("FLOWPRODUCTORSERVICELINEHEADER", FlowProductOrServiceLineHeader);
			m_ExtensionRuleList.Add("FLOWTITLE", FlowTitle);
			m_ExtensionRuleList.Add("FLOWFIRMEMPLOYEE", FlowFirmEmployee);
			m_ExtensionRuleList.Add("FLOWSPECIALISTEXPERTISE", FlowSpecialistExpertise);
			m_ExtensionRuleList.Add("FLOWSPECIALISTSFIRMNAME", FlowSpecialistsFirmName);
			m_ExtensionRuleList.Add("FLOWSERVICEORGANIZATIONNAME", FlowServiceOrganizationName);
			m_ExtensionRuleList.Add("FLOWSERVICEORGANIZATIONREPORTTYPE", FlowServiceOrganizationReportType);
			m_ExtensionRuleList.Add("FLOWSPECIALISTNAME", FlowSpecialistName);
			m_ExtensionRuleList.Add("FLOWAUDITORNAMETOAUDITORQUALIFICATION", FlowAuditorNameToAuditorQualification);
			m_ExtensionRuleList.Add("INSERTSIGNIFICANTCHANGE", InsertSignificantChange);
			m_ExtensionRuleList.Add("FLOWAUDITORSLOCATION", FlowAuditorsLocation);
			m_ExtensionRuleList.Add("FLOWAUDITORSNAME", FlowAuditorsName);
			m_ExtensionRuleList.Add("FLOWSIGNIFICANTCHANGEFROMPRIORYEAR", FlowSignificantChangeFromPrioryear);
			m_ExtensionRuleList.Add("FLOWSIGNIFICANTCHANGEFROMPRIORYEARREFRESHDIAGNOSTICS", FlowSignificantChangeFromPrioryearRefreshDiagnostics);
			m_ExtensionRuleList.Add("RECOMMENDRMM", RecommendRMM);
			m_ExtensionRuleList.Add("RECOMMENDFURTHERUNDERSTANDING", RecommendFurtherUnderstanding);
			m_ExtensionRuleList.Add("DELETERISK", DeleteRisk);
			m_ExtensionRuleList.Add("LINKRISK", LinkRisk);
			m_ExtensionRuleList.Add("UPDATEASSERTIONVALUE", UpdateAssertionValue);
			m_ExtensionRuleList.Add("DELETEPROGRAMSTEP", DeleteProgramStep);
			m_ExtensionRuleList.Add("UPDATEPROGRAMSTEPSINRISK", UpdateProgramStepsInRisk);
			m_ExtensionRuleList.Add("REFRESHPROGRAMSTEPSINRISK", RefreshProgramStepsInRisk);
			m_ExtensionRuleList.Add("FLOWRISKDATA", FlowRiskData);
			m_ExtensionRuleList.Add("FLOWAUDITAREARELEVANTASSERTIONS", FlowAuditAreaRelevantAssertions);
			m_ExtensionRuleList.Add("CHANGEAUDITAREAINDEX", ChangeAuditAreaIndex);
			m_ExtensionRuleList.Add("CHECKFORNA", CheckForNA);
			m_ExtensionRuleList.Add("UPDATEAUDITAREAID", UpdateAuditAreaID);
			m_ExtensionRuleList.Add("UPDATEAUDITAREA", UpdateAuditArea);
			m_ExtensionRuleList.Add("DELETEAUDITAREA", DeleteAuditArea);
			m_ExtensionRuleList.Add("DELETERISKCONTROLSRELATEDCONTENT", DeleteRiskControlsRelatedContent);
			m_ExtensionRuleList.Add("DELETEAUDITAREARELEVANTASSERTIONSRELATEDCONTENT", DeleteAuditareaRelevantAssertionsRelatedContent);
			m_ExtensionRuleList.Add("REFRESHPROGRAMSTEPS", RefreshProgramSteps);
			m_ExtensionRuleList.Add("FLOWRMMRECOMENDED", FlowRmmRecomended);
			m_ExtensionRuleList.Add("SETAUDITAREAID", SetAuditAreaID);
			m_ExtensionRuleList.Add("FLOWSCOPINGAUDITAREANAME", FlowScopingAuditAreaName);
			m_ExtensionRuleList.Add("SETRELASSERTIONCONTENTKBA503", SetRelAssertionContentKBA503);
			#endregion
			// Runs last, after all binding-command keys are in place, so an override of
			// DiagnosticsRules sees the full command set and cannot re-add any of those keys
			// without throwing.
			DiagnosticsRules();
		}

		/// <summary>
		/// Virtual so a derived extension can change the diagnostic rule set. An override that does
		/// not call the base leaves none of these diagnostic keys registered. It runs from the base
		/// constructor, so a derived override executes before the derived constructor body, when
		/// only field initializers have run.
		/// </summary>
		protected virtual void DiagnosticsRules()
		{
			#region Clarity Diagnostic rules
			m_ExtensionRuleList.Add("SPECIALISTFIRMGENERATEDIAGNOSTICS", SpecialistFirmGenerateDiagnostics);
			m_ExtensionRuleList.Add("AUDITPROGRAMWPSMISSINGDIAGNOSTICS", AuditprogramWPsMissingDiagnostics);
			m_ExtensionRuleList.Add("OVERALLTAILORINGQUESTIONGENERATEDIAGNOSTICS", OverallTailoringQuestionGenerateDiagnostics);
			m_ExtensionRuleList.Add("SERVICEORGGENERATEDIAGNOSTICS", ServiceOrgGenerateDiagnostics);
			m_ExtensionRuleList.Add("SUBSIDIARIESDOCUMENTGENERATEDIAGNOSTICS", SubsidiariesDocumentGenerateDiagnostics);
			m_ExtensionRuleList.Add("DIVISIONSDOCUMENTGENERATEDIAGNOSTICS", DivisionsDocumentGenerateDiagnostics);
			m_ExtensionRuleList.Add("GENERATEFINDINGSDIAGNOSTICS", GenerateFindingsDiagnostics);
			m_ExtensionRuleList.Add("GENERATEUNANSWEREDDIAGNOSTICIFNOAUDITNAME", GenerateUnansweredDiagnosticIfNoAuditName);
			m_ExtensionRuleList.Add("GENERATESIGNIFICANTMATTERDIAGNOSTICS", GenerateSignificantMatterDiagnostics);
			m_ExtensionRuleList.Add("GENERATEKBA302DIAGNOSTICS", GenerateKBA302Diagnostics);
			m_ExtensionRuleList.Add("GENERATEAUDITDEPARTMENTWORKUNNECESSARYWPDIAGNOSTICS", GenerateAuditDepartmentWorkUnnecessaryWPDiagnostics);
			m_ExtensionRuleList.Add("BUSINESSOPERATIONGENERATEDIAGNOSTICS", BusinessOperationGenerateDiagnostics);
			m_ExtensionRuleList.Add("FINANCIALREPORTSGENERATEDIAGNOSTICS", FinancialReportsGenerateDiagnostics);
			m_ExtensionRuleList.Add("OPPURTUNITIESGENERATEDIAGNOSTICS", OppurtunitiesGenerateDiagnostics);
			m_ExtensionRuleList.Add("PROGRAMSTEPSTABLEDIAGNOSTICS", ProgramStepsTableDiagnostics);
			m_ExtensionRuleList.Add("AUDITAREAOBJECTIVESUSERENTRYTABLEDIAGNOSTICS", AuditareaobjectivesUserEntryTableDiagnostics);
			m_ExtensionRuleList.Add("GENEREATEKBA106MISSINGWORKPAPERDIAGNOSTICS", GenereateKBA106MissingWorkpaperDiagnostics);
			m_ExtensionRuleList.Add("GENERATEIMPLEMENTITCONTROLSTABLEDIAGNOSTICS", GenerateImplementITcontrolsTableDiagnostics);
			m_ExtensionRuleList.Add("INVENTORYQUESTIONTABLEDIAGNOSTICS", InventoryQuestionTableDiagnostics);
			m_ExtensionRuleList.Add("RESOLUTIONAPPROVEDBYTABLEDIAGNOSTICS", ResolutionApprovedByTableDiagnostics);
			m_ExtensionRuleList.Add("GENERATERESOLUTIONAPPROVEDBYTABLEDIAGNOSTICS", GenerateResolutionApprovedByTableDiagnostics);
			m_ExtensionRuleList.Add("GENERATEDISASSOCIATEDIAGNOSTICS", GenerateDisassociateDiagnostics);
			m_ExtensionRuleList.Add("CYCLEAFFECTEDBYSERVICEORGTABLEDIAGNOSTICS", CycleAffectedByServiceOrgTableDiagnostics);
			m_ExtensionRuleList.Add("SCOPINGTABLEDIAGNOSTICS", ScopingTableDiagnostics);
			m_ExtensionRuleList.Add("ITAPPFORMGENERATEDIAGNOSTICS", ITAppFormGenerateDiagnostics);
			m_ExtensionRuleList.Add("SPECIALISTQUESTIONSDIAGNOSTICS", SpecialistQuestionsDiagnostics);
			m_ExtensionRuleList.Add("ACTIVITYLVLCTRLWPMISSINGDIGFORKBA", ActivityLvlCtrlWPMissingDigForKBA);
			m_ExtensionRuleList.Add("GENERATESCOPINGPOTENTIALERRORDIAGNOSTICS", GenerateScopingPotentialErrorDiagnostics);
			m_ExtensionRuleList.Add("GENERATEDIAGNOSTICSMANAGEMENT", GenerateDiagnosticsManagement);
			m_ExtensionRuleList.Add("GENERATEDIAGNOSTICSENTITYFINANCIAL", GenerateDiagnosticsEntityFinancial);
			#endregion
		}

		/// <summary>
		/// Binder that supplies collections, workpapers and flow commands. It stays null until
		/// SetupBinderDataStore assigns it.
		/// </summary>
		public IBinderDataStore BinderDataStore { get; set; }

		/// <summary>
		/// Key of the collection that AddUpdateObjectData writes into. Nothing in this class
		/// assigns it, so the caller must set it before that method runs.
		/// </summary>
		public string TargetContentKey { get; set; }

		/// <summary>
		/// Title recorded by SetupBinderDataStore. AddUpdateObjectData does not read it and takes
		/// the title from the source workpaper's container instead.
		/// </summary>
		public string TitleID { get; set; }

        /// <summary>
        /// Propagates the value of cell strKey from the source row to the row with the same key in
        /// the TargetContentKey collection. strOldDataValue is the text the cell held before the
        /// edit and is used to patch an existing target cell in place. Failures inside the try
        /// block are traced and swallowed, so the caller gets no error signal.
        /// </summary>
        public virtual void AddUpdateObjectData(IObjectProperty sourceObjectProperty, string strKey, string strOldDataValue)
		{
			// These reads sit outside the try block. A null source property, a container that is
			// not an IWorkpaperInfo, a parent row that is not an ICommonObject, or a missing
			// strKey cell raises an exception straight to the caller instead of being traced.
			var targetContentKey = TargetContentKey;
			var titleID = ((IWorkpaperInfo)sourceObjectProperty.MainObjectCollection.Container).TitleID;
			var sourceRowKey = ((ICommonObject)sourceObjectProperty.ParentPropertyList.ParentRow).Key;
			// This is the cell's value after the edit. It becomes either the whole value of a
			// newly created target cell or the replacement text inside an existing one.
			var strSourceValue = ((IDREData)sourceObjectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey(strKey)).Value;
			var sourceObject = sourceObjectProperty.ParentPropertyList.ParentRow;
			try
			{
				// The collection is looked up under the source's title and major container list,
				// so the target always lives under the same title as the source. A null
				// BinderDataStore fails here and is caught and traced below.
				var targetContent = BinderDataStore.GetCollection(titleID, sourceObjectProperty.MainObjectCollection.Container.MajorContainerList, targetContentKey);
				// A missing collection or object list is not an error. The method simply does
				// nothing, including skipping the flow-information update.
				if (targetContent != null && targetContent.ObjectList != null)
				{
					// Source and target rows are paired only by row key, so the target row for a
					// source row always carries the same key.
					IObject targetObject = (IObject)targetContent.ObjectList.SearchBasedOnKey(sourceRowKey);
					// When a matching row exists and strOldDataValue is non-empty, every
					// occurrence of the old text inside the target cell is replaced. For example,
					// target "A, AB" with old "A" and new "C" becomes "C, CB", because partial
					// matches are replaced too. A null or empty old value leaves the existing row
					// unchanged, which also avoids string.Replace throwing on an empty search
					// string.
					if (targetObject == null)
					{
						// The new row gets sourceRowKey for both of its key arguments, which keeps
						// the key pairing used by the lookup above. Only the strKey cell is copied
						// from the source. The target must define a cell with that key; if it does
						// not, the null result causes an exception that is caught and traced.
						targetObject = (IObject)targetContent.ObjectList.NewRow(sourceRowKey, sourceRowKey, true);
						((IDREData)targetObject.SearchCellsBasedOnKey(strKey)).Value = strSourceValue;
						// The row is added to the collection before BuildRule is called on it, so
						// the rules it builds run against a row that is already part of the target
						// list.
						targetContent.ObjectList.Add(targetObject);
						// Builds the rules for the newly created row only. Rows that already
						// existed and are patched in place do not get BuildRule called again.
						targetObject.BuildRule();
					}
					else if (!string.IsNullOrEmpty(strOldDataValue))
					{
						((IDREData)targetObject.SearchCellsBasedOnKey(strKey)).Value
							= ((IDREData)targetObject.SearchCellsBasedOnKey(strKey)).Value.Replace(strOldDataValue, strSourceValue);
					}
					// The workpaper is located by the source row's own container (title, major
					// list and container key). This is the workpaper the data flows from, not the
					// target collection.
					WorkpaperDataStore targetWorkpaper =
						BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(
							((IWorkpaperInfo)sourceObject.MainObjectCollection.Container).TitleID,
							sourceObject.MainObjectCollection.Container.MajorContainerList,
							sourceObject.MainObjectCollection.Container.Key);
					// Runs for both new and existing target rows, even when strOldDataValue was
					// empty and the cell was left unchanged. It records the source property as the
					// master flow for the target object. The cast to IBinderCommands throws, and
					// is traced, if the binder does not implement it.
					if (targetWorkpaper != null)
					{
						((IBinderCommands)BinderDataStore).UpdateSourceDataFlowInformation(targetObject, targetWorkpaper, sourceObjectProperty,
							FlowType.Master);
					}
				}
			}
			catch (Exception e)
			{
				// The exception is logged and swallowed. A half-finished update, such as a row
				// added without flow information, is not rolled back.
				GaldalinTrace.WriteException(e);
			}
		}

		/// <summary>
		/// Only stores the binder and title for later calls, loading or validating nothing. Call it
		/// before AddUpdateObjectData or before any rule that relies on BinderDataStore.
		/// </summary>
		public virtual void SetupBinderDataStore(string titleID, IBinderDataStore binderDataStore)
		{
			// Times the whole setup call through the FunctionTimer scope, which ends when the
			// using block is disposed.
			using (new FunctionTimer())
			{
				try
				{
					// Both assignments only replace earlier references, so calling this again
					// points the extension at the new binder and title without touching data
					// already written through the old one.
					BinderDataStore = binderDataStore;
					TitleID = titleID;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
				}
			}
		}
	}
}
