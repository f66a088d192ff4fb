/*
 * Resolves audit program containers, program steps, assertion-level risk rows, table rows and
 * cells from string parameter arrays, and also rewrites sign-off text, links product or service
 * line rows, starts specialist flows and guards row inserts. The parameter convention is shared:
 * element 0 is the program key, the last element names the container list, and the elements in
 * between are path segments. A segment that parses as an int is used as a row index, and any other
 * value is used as a key. GetAuditProgram is the entry point for GetAssertionLevelRiskRow and
 * GetProgramStep, which then descend through rows with the row helpers. Each method traces
 * exceptions and returns null, false or nothing instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Base.Extension
{
  public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2,
    IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
  {
    /// <summary>
    /// Returns null when the array is null or empty, when element 0 is null, when the key is not
    /// found, or when the found container is not an IObjectAuditProgramContainer. With exactly two
    /// elements, element 1 is read as the list name here, even though other methods read it as a
    /// path segment.
    /// </summary>
    public virtual IObjectAuditProgramContainer GetAuditProgram
      (params string[] arrParameters)
    {
      IObjectAuditProgramContainer auditProgramContainer = null;
      string strContainerList = "PRIMARYMAJORCONTAINERLIST";
      try
      {
        if (arrParameters != null && arrParameters.Length > 0 && arrParameters[0] != null)
        {
          // The last parameter names the container list and the first is the program key. With a
          // single parameter, the default list name is used.
          if (arrParameters.Length > 1)
          {
            strContainerList = arrParameters[arrParameters.Length - 1];
          }
          // A missing list gives a null containerList, so the next call throws; the exception is
          // traced and null is returned.
          ContainerList containerList = BinderDataStore.GetAuditProgramContainerList(strContainerList);
          // The lookup is scoped to this title's TitleID, so the same key under another title is
          // not matched.
          auditProgramContainer = containerList.GetContainerByKey
            (TitleID, arrParameters[0].ToString()) as IObjectAuditProgramContainer;
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
      return auditProgramContainer;
    }

    /// <summary>
    /// Element 1 is read as the audit area key. Null is returned when the key is blank or the
    /// program has no steps, and also when the area lookup itself returns null.
    /// </summary>
    protected virtual AuditAreaProgramSteps GetAuditAreaProgramStepList
      (IObjectAuditProgramContainer auditProgram, params string[] arrParameters)
    {
      try
      {
        if (arrParameters != null && arrParameters.Length > 1
          && arrParameters[1] != null && arrParameters[1] != string.Empty
          && auditProgram != null
          && auditProgram.ProgramStepList != null
          && auditProgram.ProgramStepList.Count > 0)
        {
          return auditProgram.ProgramStepList.GetAuditAreaProgramStepByAuditAreaKey
            (arrParameters[1]);
        }
      }
      catch (Exception ex)
      {

        GaldalinTrace.WriteException(ex);
      }
      return null;
    }

    /// <summary>
    /// Element 2 selects a step within the area. For example, "5" parses, so the original string
    /// "5" is passed to the ProgramSteps indexer. "ABC" does not parse, so it goes to
    /// GetProgramStepBasedOnID instead.
    /// </summary>
    protected virtual IProgramStepData GetAuditAreaProgramStep
      (AuditAreaProgramSteps auditAreaprogramSteps, params string[] arrParameters)
    {
      try
      {
        int iProgramStepId = -1;
        if (arrParameters != null && arrParameters.Length > 2
          && arrParameters[2] != null && arrParameters[2] != string.Empty
          && auditAreaprogramSteps != null)
        {
          if (int.TryParse(arrParameters[2], out iProgramStepId))
          {
            return auditAreaprogramSteps.ProgramSteps[arrParameters[2]];
          }
          else
          {
            return auditAreaprogramSteps.ProgramSteps.GetProgramStepBasedOnID
              (auditAreaprogramSteps.ProgramSteps, arrParameters[2]);
          }
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
      return null;
    }

    /// <summary>
    /// For the parameters ["P1","2","LIST"], program P1 is taken from list LIST, and GetRowData
    /// returns row index 2 of its "AssertionLevelRisk" table. A non-numeric element 1 is looked up
    /// by row key instead.
    /// </summary>
    protected virtual IObject GetAssertionLevelRiskRow(params string[] arrParameters)
    {
      IObjectAuditProgramContainer auditProgram = null;
      IObject rowData = null;
      try
      {
        if (arrParameters != null && arrParameters.Length != 0)
        {
          auditProgram = GetAuditProgram(arrParameters);
          if (auditProgram != null)
          {
            IObjectCollection tableContent = auditProgram.GetContent("AssertionLevelRisk");
            rowData = GetRowData(tableContent, arrParameters);
          }
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
      return rowData;
    }

    /// <summary>
    /// With a current row, the walk descends into that row's children. With a null row, it starts
    /// at the program's top-level "ProgramSteps" table. A numeric ID is used only if it is below
    /// the row count; a count of 3 accepts "2" and rejects "3". A row with no children always
    /// yields null.
    /// </summary>
    protected virtual IObject GetProgramStepRow
      (IObjectAuditProgramContainer auditProgram, IObject row, string programStepID)
    {
      IObject rowData = null;
      int iProgramStepID = -1;
      try
      {
        if (row != null)
        {
          if (row.ChildObjectList != null
            && row.ChildObjectList.Count > 0)
          {
            if (int.TryParse(programStepID, out iProgramStepID))
            {
              if (iProgramStepID < row.ChildObjectList.Count)
              {
                rowData = row.ChildObjectList[iProgramStepID];
              }
            }
            else
            {
              rowData = row.ChildObjectList.SearchBasedOnKey(programStepID);
            }
          }
        }
        else
        {
          // A null auditProgram makes this call throw, so the exception is traced and null is
          // returned.
          IObjectCollection tableContent = auditProgram.GetContent("ProgramSteps");
          if (auditProgram != null
            && tableContent != null
            && tableContent.ObjectList != null
            && tableContent.ObjectList.Count > 0)
          {
            if (int.TryParse(programStepID, out iProgramStepID))
            {
              if (iProgramStepID < tableContent.ObjectList.Count)
              {
                rowData = tableContent.ObjectList[iProgramStepID];
              }
            }
            else
            {
              rowData = tableContent.ObjectList.SearchBasedOnKey(programStepID);
            }
          }
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
      return rowData;
    }

    /// <summary>
    /// Returns null when the program is missing, because GetProgramStepRow then fails on the
    /// top-level lookup.
    /// </summary>
    protected virtual IObject GetProgramStep(params string[] arrParameters)
    {
      IObjectAuditProgramContainer auditProgram = null;
      IObject rowData = null;
      try
      {
        auditProgram = GetAuditProgram(arrParameters);
        // Each non-empty parameter after the first goes one level deeper, from a top-level step to
        // its child rows. Empty entries are skipped so the current level is kept. The last
        // parameter, the container list name, is not walked as a path segment. A null array
        // throws on Length here and returns null.
        for (int i = 1; i < arrParameters.Length - 1; i++)
        {
          if (!string.IsNullOrEmpty(arrParameters[i]))
          {
            // For ["P1","0","3","LIST"], this first takes top-level step 0 and then that step's
            // child 3. The row from each step is fed back in as the parent for the next segment.
            rowData = GetProgramStepRow(auditProgram, rowData, arrParameters[i].ToString());
          }
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
      return rowData;
    }

    /// <summary>
    /// Element 1 selects the row. A number indexes ObjectList directly, and any other value goes
    /// through the collection's GetRowByKey. A blank or missing element 1 yields null.
    /// </summary>
    protected virtual IObject GetRowData(IObjectCollection tableContent, params string[] arrParameters)
    {
      IObject rowData = null;
      int rowId = -1;
      try
      {
        if (tableContent != null
          && arrParameters != null
          && arrParameters.Length > 1
          && arrParameters[1] != null
          && arrParameters[1].ToString() != string.Empty)
        {
          if (int.TryParse(arrParameters[1], out rowId))
          {
            if (rowId < tableContent.ObjectList.Count)
            {
              rowData = tableContent.ObjectList[rowId];
            }
          }
          else
          {
            rowData = tableContent.GetRowByKey(arrParameters[1].ToString());
          }
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
      return rowData;
    }

    /// <summary>
    /// Returns null for a null row or a null or empty key. Otherwise the cell lookup is left to the
    /// row's SearchCellsBasedOnKey.
    /// </summary>
    protected virtual IObjectProperty GetCellData(IObject row, string strKey)
    {
      try
      {
        if (row != null
          && strKey != null
          && strKey != string.Empty)
        {
          return row.SearchCellsBasedOnKey(strKey);
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
      return null;
    }
    /// <summary>
    /// Follows the same rules as GetProgramStepRow, but the top level is the caller's table instead
    /// of the program's ProgramSteps table. A null table at the top level yields null without
    /// throwing.
    /// </summary>
    protected virtual IObject GetTableRow
      (IObjectCollection tableContent, IObject row, string rowID)
    {
      IObject rowData = null;
      int iRowId = -1;
      try
      {
        if (row != null)
        {
          if (row.ChildObjectList != null
            && row.ChildObjectList.Count > 0)
          {
            if (int.TryParse(rowID, out iRowId))
            {
              if (iRowId < row.ChildObjectList.Count)
              {
                rowData = row.ChildObjectList[iRowId];
              }
            }
            else
            {
              rowData = row.ChildObjectList.SearchBasedOnKey(rowID);
            }
          }
        }
        else
        {
          if (tableContent != null
            && tableContent.ObjectList != null
            && tableContent.ObjectList.Count > 0)
          {
            if (int.TryParse(rowID, out iRowId))
            {
              if (iRowId < tableContent.ObjectList.Count)
              {
                rowData = tableContent.ObjectList[iRowId];
              }
            }
            else
            {
              rowData = tableContent.ObjectList.SearchBasedOnKey(rowID);
            }
          }
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
      return rowData;
    }
    /// <summary>
    /// Element 0 is skipped, and every later element, including the last one, is treated as a path
    /// segment. Unlike GetProgramStep, no element is read as a container list name.
    /// </summary>
    protected virtual IObject GetRowForTableFromParameters
      (IObjectCollection tableContent, params string[] arrParameters)
    {
      IObject row = null;
      try
      {
        // Unlike GetProgramStep, empty segments are not skipped. A null segment throws on
        // ToString. A row that is not found ends the walk, so null is returned.
        for (int i = 1; i < arrParameters.Length; i++)
        {
          // For ["X","1","K"], this first takes row 1 of tableContent and then the child of that
          // row keyed "K". Each found row becomes the parent for the next segment.
          row = GetTableRow(tableContent, row, arrParameters[i].ToString());
          if (row == null)
            break;
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
      return row;
    }
    /// <summary>
    /// Rewrites a ':'-separated sign-off value in place. Each piece after the first is a
    /// comma-separated pair whose first field is replaced with the logged-in user's name when it
    /// equals the logged-in user ID. The comparison ignores case and surrounding spaces.
    /// </summary>
    protected virtual void UpdateSignOffData(IDREData dreData)
    {
      try
      {
        string[] arrLines = null;
        string strUpdatedData = string.Empty;
        string[] arrData = null;
        string strData = string.Empty;
        if (dreData != null)
        {
          arrLines = dreData.Value.Split(':');
          if (arrLines != null && arrLines.Length > 0)
          {
            for (int i = 0; i < arrLines.Length; i++)
            {
              strData = arrLines[i];
              // With more than one piece, the first piece is treated as a label and copied
              // unchanged. A value with no ':' is a single piece, so it goes through the pair
              // branch instead, without a leading ':'.
              if (i == 0 && arrLines.Length > 1)
              {
                strUpdatedData = strUpdatedData + strData;
              }
              else
              {
                // Each later piece is joined back with the ':' it was split on.
                if (i > 0)
                {
                  strUpdatedData = strUpdatedData + ":";
                }
                arrData = strData.Split(',');
                if (arrData != null && arrData.Length > 0)
                {
                  // Pieces with three or more comma fields are kept exactly as they are.
                  if (arrData.Length > 2)
                  {
                    strUpdatedData = strUpdatedData + strData;
                  }
                  else
                  {
                    // If the logged-in user ID is "u1" and its name is "User One", then
                    // "Label:U1,X" becomes "Label:User One,X". A piece "u2,X" is kept as "u2,X".
                    if (BinderDataStore.EngagementData != null
                      && BinderDataStore.EngagementData.GetLoggedInUserID
                      (BinderDataStore.ID) != null
                      && BinderDataStore.EngagementData.GetLoggedInUserID
                      (BinderDataStore.ID).Trim().ToUpper() == arrData[0].Trim().ToUpper())
                    {
                      strUpdatedData = strUpdatedData + BinderDataStore.EngagementData.
                        GetLoggedInUserName(BinderDataStore.ID);
                    }
                    else
                    {
                      strUpdatedData = strUpdatedData + arrData[0];
                    }
                    // Only the second comma field is re-appended. A one-field piece stays one
                    // field.
                    if (arrData != null && arrData.Length > 1)
                    {
                      strUpdatedData = strUpdatedData
                        + "," + arrData[1];
                    }
                  }
                }
              }
            }
          }
        }
        // With a null dreData this assignment throws, and the exception is traced without changing
        // anything.
        dreData.Value = strUpdatedData;
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
    }
    /// <summary>
    /// Unpacks seven positional arguments and forwards them to BinderDataStore. The first three are
    /// converted with ToString, so a null argument throws. The rest are cast with 'as' and become
    /// null on a type mismatch. Fewer than seven elements throws an index exception, which is
    /// traced.
    /// </summary>
    public virtual void InsertFromUserEntryRow(params object[] arrParameters)
    {
      try
      {
        string titleID = arrParameters[0].ToString();
        string strTargetCollection = arrParameters[1].ToString();
        string strValueEvent = arrParameters[2].ToString();
        WorkpaperDataStore workpaperDS = arrParameters[3] as WorkpaperDataStore;
        IWorkpaperTable workpaperTable = arrParameters[4] as IWorkpaperTable;
        IRowData rowData = arrParameters[5] as IRowData;
        ICellData cellData = arrParameters[6] as ICellData;
        BinderDataStore.InsertFromUserEntryRow
          (titleID, strTargetCollection, strValueEvent,
          workpaperDS, workpaperTable, rowData, cellData);
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
    }
    /// <summary>
    /// For each object in the collection that has flow info but no source object, this finds the
    /// referenced row in the source container's "productserviceline" table. If the object matches
    /// one of that row's three PS lines, it finds a sibling row in the same collection and passes
    /// both rows to UpdatePropertyData.
    /// </summary>
    protected virtual void BuildProductLineTargetData(IObjectCollection objectCollection)
    {
      try
      {
        FlowInfo flowInfo = null;
        IObject sourceObject = null;
        string tempObjectId = string.Empty;
        int iProductOrServiceLinenumber = 0;
        if (objectCollection != null
          && objectCollection.ObjectList.Count > 0)
        {
          // The "Common" list for the collection's major container list is fetched once and reused
          // for every object.
          ContainerList containerList = BinderDataStore.GetContainerList
            (objectCollection.Container.MajorContainerList, TitleID, "Common");
          // The try block wraps the whole loop, so an exception on one object, such as a null
          // flowInfo, stops the processing of all remaining objects.
          foreach (IObject objectData in objectCollection.ObjectList)
          {
            // Fills flowInfo and sourceObject (out) afresh for each object, so each
            // call decides the values for the current object.
            BinderDataStore.GetFlowInfoData(TitleID, objectData, out flowInfo, out sourceObject);
            if (sourceObject == null
              && containerList != null
              && containerList.Count > 0)
            {
              IObjectContainer objectContainer = containerList.GetContainerByKey
                (TitleID, flowInfo.ContainerKey);
              if (objectContainer != null)
              {
                IObjectCollection bCMObjectCollection = objectContainer.GetContent("productserviceline");
                if (bCMObjectCollection != null
                  && bCMObjectCollection.ObjectList.Count > 0)
                {
                  IObject refCollection = BinderDataStore.GetObjectData(flowInfo.RowID, bCMObjectCollection.ObjectList);
                  if (IsProductLineServiceEntryExists(refCollection, objectData, out iProductOrServiceLinenumber))
                  {
                    // The sibling key is the CRC32 of "containerID-rowKey-lineIndex". For example,
                    // container "C-1", key "K" and PS line index 2 give the CRC of "C-1-K-2". That
                    // CRC is then searched for as a row key in the same collection.
                    tempObjectId = refCollection.MainObjectCollection.Container.ID + "-" + refCollection.Key + "-" + iProductOrServiceLinenumber.ToString();
                    tempObjectId = Crc32.Compute(tempObjectId).ToString();
                    IObject tempObjectData = objectCollection.ObjectList.SearchBasedOnKey(tempObjectId);
                    if (tempObjectData != null)
                    {
                      BinderDataStore.UpdatePropertyData(objectData, tempObjectData);
                    }
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
    }
    /// <summary>
    /// Checks PSLine1, PSLine2 and PSLine3 in that order and stops at the first match. For each
    /// line, sourceObject.Identifier plus "-" plus the line's property index is passed through
    /// TrimId and compared with objectData.Identifier, ignoring case and spaces. On a match, iIndex
    /// holds the matched index; when nothing matches, it holds PSLine3's index rather than -1.
    /// </summary>
    protected virtual bool IsProductLineServiceEntryExists(IObject sourceObject, IObject objectData, out int iIndex)
    {
      iIndex = -1;
      try
      {
        iIndex = BinderDataStore.GetIndexOfKeyInObjectProperty("PSLine1", sourceObject);
        if (CommonFunctions.TrimId(sourceObject.Identifier + "-" + iIndex.ToString(), true).Trim().ToUpper().Equals(objectData.Identifier.Trim().ToUpper()))
        {
          return true;
        }
        iIndex = BinderDataStore.GetIndexOfKeyInObjectProperty("PSLine2", sourceObject);
        if (CommonFunctions.TrimId(sourceObject.Identifier + "-" + iIndex.ToString(), true).Trim().ToUpper().Equals(objectData.Identifier.Trim().ToUpper()))
        {
          return true;
        }
        iIndex = BinderDataStore.GetIndexOfKeyInObjectProperty("PSLine3", sourceObject);
        if (CommonFunctions.TrimId(sourceObject.Identifier + "-" + iIndex.ToString(), true).Trim().ToUpper().Equals(objectData.Identifier.Trim().ToUpper()))
        {
          return true;
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
      return false;
    }
    /// <summary>
    /// Returns true only when both rows exist, the step has an "assertion" cell and the assertion
    /// row has a "Description" cell. The two values are then matched by
    /// CompareValueInFloatieString.
    /// </summary>
    protected virtual bool VerifyAssertionMatches(IObject programStepData,
      IObject relevantAssertionData)
    {
      bool bReturn = false;
      try
      {
        if (programStepData != null && relevantAssertionData != null)
        {
          IObjectProperty programStepCell =
            programStepData.SearchCellsBasedOnKey("assertion");
          IObjectProperty relevantAssertionDataCell =
            relevantAssertionData.SearchCellsBasedOnKey("Description");
          if (programStepCell != null && relevantAssertionDataCell != null)
          {
            bReturn = CommonFunctions.CompareValueInFloatieString(programStepCell.Value,
              relevantAssertionDataCell.Value);
          }
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
      return bReturn;
    }

    /// <summary>
    /// Reads the target cell and a flow-type value from the parameters. When that value equals the
    /// cell's current value, nothing is done, and a null cell value counts as "". Otherwise
    /// FlowData is started on the specialist-objectivity collection. Its condition is true when the
    /// current value is either of the two "NOT Objective" choices.
    /// </summary>
    public virtual void ChangeSpecialistObjectivity(params object[] arrParameters)
    {
      IObjectProperty flowTypeCell = null;
      string sFlowType = string.Empty;
      try
      {
        this.GetObjectPropertyFromParams(out flowTypeCell, out sFlowType, arrParameters);
        if (flowTypeCell != null)
        {
          string strTitle = flowTypeCell.ParentPropertyList.ParentRow.Key;
          string strCurrValue = string.Empty;
          if (!string.IsNullOrEmpty(flowTypeCell.Value))
          {
            strCurrValue = flowTypeCell.Value;
          }
          if (sFlowType.IsStringEqual(strCurrValue))
          {
            return;
          }
          // The initials are the last '-' segment of the container ID, prefixed with the parent
          // row's key. For ID "A-B-7" under row "Row1", TrimId receives "Row17".
          string[] arrMajCollInt = flowTypeCell.MainObjectCollection.Container.ID.Split('-');
          string containerInitials = null;
          if(arrMajCollInt.Length > 0)
          {
            containerInitials = arrMajCollInt[arrMajCollInt.Length - 1];
          }
          else
          {
            containerInitials = flowTypeCell.MainObjectCollection.Container.ID;
          }
          containerInitials = CommonFunctions.TrimId(strTitle + containerInitials, true);
          // The collection is supplied as a delegate, so FlowData resolves it only when it calls
          // the delegate. The initials are passed for both initials arguments.
          this.FlowData(flowTypeCell, delegate ()
          {
            return this.BinderDataStore.GetCollection(flowTypeCell.TitleID(),
              flowTypeCell.MainObjectCollection.Container.MajorContainerList,
              "SigFlowSpecialistsObjectivityList");
          }
          , this.GetWorkPaperDS(flowTypeCell.MainObjectCollection),
          this.CheckCondition(strCurrValue, "Specialist is NOT Objective,Addtl Procedures will be Performed to use Specialist's Work") ||
            this.CheckCondition(strCurrValue, "Specialist is NOT Objective,We will NOT Use Work of THIS Specialist"),
          containerInitials,
          containerInitials,
          "Specialist NOT Objective",
          this.GetUpdateSource(flowTypeCell, Galdalin.KnowledgeCoach.Interface.FlowType.Specialist));
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
    }

    /// <summary>
    /// Uses the same steps as ChangeSpecialistObjectivity, but targets the appropriate-findings
    /// collection. It has a single condition: the current value is "Form and Content is NOT
    /// Appropriate".
    /// </summary>
    public virtual void ChangeFormAndContent(params object[] arrParameters)
    {
      IObjectProperty flowTypeCell = null;
      string sFlowType = string.Empty;
      try
      {
        this.GetObjectPropertyFromParams(out flowTypeCell, out sFlowType, arrParameters);
        if (flowTypeCell != null)
        {
          string strTitle = flowTypeCell.ParentPropertyList.ParentRow.Key;
          string strCurrValue = string.Empty;
          if (!string.IsNullOrEmpty(flowTypeCell.Value))
          {
            strCurrValue = flowTypeCell.Value;
          }
          if (sFlowType.IsStringEqual(strCurrValue))
          {
            return;
          }
          string[] arrMajCollInt = flowTypeCell.MainObjectCollection.Container.ID.Split('-');
          string containerInitials = string.Empty;
          if(arrMajCollInt.Length > 0)
          {
            containerInitials = arrMajCollInt[arrMajCollInt.Length - 1];
          }
          else
          {
            containerInitials = flowTypeCell.MainObjectCollection.Container.ID;
          }
          containerInitials = CommonFunctions.TrimId(strTitle + containerInitials, true);
          this.FlowData(flowTypeCell, delegate ()
          {
            return this.BinderDataStore.GetCollection(flowTypeCell.TitleID(),
              flowTypeCell.MainObjectCollection.Container.MajorContainerList,
              "SigFlowAppropriateFindings");
          }
          , this.GetWorkPaperDS(flowTypeCell.MainObjectCollection),
          this.CheckCondition(strCurrValue, "Form and Content is NOT Appropriate"),
          containerInitials,
          containerInitials,
          "Specialist Form and Content NOT appropriate",
          this.GetUpdateSource(flowTypeCell, Galdalin.KnowledgeCoach.Interface.FlowType.Specialist));
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
    }
    /// <summary>
    /// Takes the same seven arguments as InsertFromUserEntryRow. The insert is forwarded only when
    /// the cell's data-entry expression resolves to a collection that currently holds fewer than
    /// three items.
    /// </summary>
    public virtual void InsertProductOrServiceLineSummary(params object[] arrParameters)
    {
      try
      {
        string titleID = arrParameters[0].ToString();
        string strTargetCollection = arrParameters[1].ToString();
        string strValueEvent = arrParameters[2].ToString();
        WorkpaperDataStore workpaperDS = arrParameters[3] as WorkpaperDataStore;
        IWorkpaperTable workpaperTable = arrParameters[4] as IWorkpaperTable;
        IRowData rowData = arrParameters[5] as IRowData;
        ICellData cellData = arrParameters[6] as ICellData;
        string expression = string.Empty;
        // A blank data-entry expression means there is no target collection, so the method traces
        // a message and returns without inserting.
        if (cellData.CellTemplate.DataEntryExpression.Trim() == string.Empty)
        {
          GaldalinTrace.WriteLine("No collection associated to insert row.");
          return;
        }
        if (cellData.CellTemplate != null)
        {

          expression = cellData.CellTemplate.DataEntryExpression;
          List<string> arrMatchs = new List<string>();
          // The workpaper table replaces the index placeholders in the expression. The result is
          // then resolved against the active workpaper data store.
          expression = workpaperTable.ReplacewithIndex(expression, arrMatchs);
          ICollection collection = BinderDataStore.DataReferenceEngine.GetCollection(expression,
            BinderDataStore.WorkpaperDataStores.ActiveWorkpaperDataStore);
          if (collection != null)
          {
            // A count of 2 allows one more insert, which brings it to three. A count of 3 or more
            // shows the limit message and inserts nothing.
            if (collection.Count < 3)
            {
              InsertFromUserEntryRow(arrParameters);
            }
            else
            {
              MessageBox.Show(
                "Up to three revenue streams and product or service lines can be documented in this workpaper. To document more revenue streams and product or service lines insert another AID-302 workpaper into your binder.",
                  "Galdalin Knowledge Coach",
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Information);
              cellData.ResetCachedText();
            }
          }
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
    }
  }
}
