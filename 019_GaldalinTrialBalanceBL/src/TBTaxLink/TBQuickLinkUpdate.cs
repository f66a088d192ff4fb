/*
 * Tracks the trial balance groups and subgroups affected by edits and pushes their tax data to the
 * tax software linked to the trial balance. LoadQuickUpdateInfo must run first: it fills the
 * shared TBQuickLinkInfo, which holds the binder, workpaper, trial balance and grouping list that
 * every other method reads. Each Add method traces its input (an entry, an account, an id or an
 * index) down to the subgroup or group that maps it, and queues that id in a pending list.
 * CommitUpdate turns the queued ids into vendor-specific lines, sends them in batches through
 * UpdateTax, and then always empties the list. CheckDynalink and CheckCriteria ask the user
 * whether an edit that touches a live link may go ahead, and some answers break the link through a
 * request on the shared context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ADODB;
using BinderDAL;
using Galdalin.Engagement.DataAccess;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure.Helpers;
using Microsoft.VisualBasic;
using static Galdalin.TrialBalance.BL.Tax.AOPTX;
using Microsoft.CSharp.RuntimeBinder;

namespace Galdalin.TrialBalance.BL.TBTaxLink
{
  public class TBQuickLinkUpdate : ITBQuickLinkUpdate
  {
    /// <summary>
    /// The constructor only creates this object. The binder, workpaper, trial balance and grouping
    /// list that the other members dereference are filled later by Configure in
    /// LoadQuickUpdateInfo.
    /// </summary>
    private readonly TBQuickLinkInfo _info;
    /// <summary>
    /// Queued group and subgroup ids share this one list, so an id already added as one kind blocks
    /// adding the same number as the other. At commit, a group and a subgroup with that number
    /// would both be sent. The Contains checks keep duplicates out, and CommitUpdate empties the
    /// list.
    /// </summary>
    private readonly List<int> _groupsToUpdate;

    public TBQuickLinkUpdate()
    {
      _info = new TBQuickLinkInfo();
      _groupsToUpdate = new List<int>();
    }

    public void LoadQuickUpdateInfo(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
    {
      _info.Configure(binderGuid, workpaperGuid);
    }

    /// <summary>
    /// This gate runs before each Add method and before CommitUpdate. It fails when no grouping
    /// list is loaded or the link is off. For the Aus and Usa vendors it also fails when
    /// BreakOrRetryIfTaxReturnNotOpen returns false, and in that case the link is broken first.
    /// </summary>
    public bool ValidateUpdateCriteria()
    {
      if (_info.GroupingList is null)
        return false;

      if (!_info.TrialBalance.TaxSoftwareInterface.IsDynaLinked)
        return false;

      // TaxVendorId is stored as an int, so it is cast to the enum before the comparison.
      var taxVendor = (TaxVendor) _info.TrialBalance.TaxSoftwareInterface.TaxVendor.TaxVendorId;

      if ((taxVendor == TaxVendor.Aus || taxVendor == TaxVendor.Usa) &&
          !_info.BreakOrRetryIfTaxReturnNotOpen(true))
      {
        BreakQuikLinkDynaLink();
        return false;
      }

      return true;
    }

    /// <summary>
    /// The dialog is shown only when the edit concerns the linked objects. Cases that compare ids
    /// return None on a mismatch, so with the default -1 they prompt only if the linked id is
    /// itself -1.
    /// </summary>
    public EnumDynaCheckResult CheckDynalink(
      EnumDynaCheckType eDynaLinkCheckType,
      int groupingListId = -1,
      int viewId = -1,
      int columnId = -1
    )
    {
      if (!_info.TrialBalance.TaxSoftwareInterface.IsDynaLinked || _info.GroupingList is null)
        return EnumDynaCheckResult.con_DynaCheckMsgNone;

      MessageId messageId;
      switch (eDynaLinkCheckType)
      {
        case EnumDynaCheckType.con_CheckCutAndPasteSubGroup:
          // CreateCDLMessage 3663, 3608
          messageId = _info.TrialBalance.TaxSoftwareInterface.IsGlobalfx ? MessageId.GFID_CheckSwitchingGroupClassMsg : MessageId.ID_ClassSwitchCanMsg;
          break;
        case EnumDynaCheckType.con_CheckGroupImportConflicts:
          if (_info.GroupingList.Id != groupingListId)
            return EnumDynaCheckResult.con_DynaCheckMsgNone;
          // CreateCDLMessage 3662, 3607
          messageId = _info.TrialBalance.TaxSoftwareInterface.IsGlobalfx ? MessageId.GFID_CheckGroupImportConflicts : MessageId.ID_CheckGroupImportConflicts;
          break;
        case EnumDynaCheckType.con_CheckM3StatusOption:
          if (_info.GroupingList.Id != groupingListId)
            return EnumDynaCheckResult.con_DynaCheckMsgNone;
          // CreateCDLMessage 3616, 3615
          messageId = _info.TrialBalance.TaxSoftwareInterface.IsGlobalfx ? MessageId.GFID_CheckM3StatusOption : MessageId.ID_CheckM3StatusChange;
          break;
        case EnumDynaCheckType.con_CheckBalanceColumn:
          if (_info.TrialBalance.TaxSoftwareInterface.TbView.Id != viewId ||
              _info.TrialBalance.TaxSoftwareInterface.Column.Id != columnId)
            return EnumDynaCheckResult.con_DynaCheckMsgNone;
          // CreateCDLMessage 3655, 3667
          messageId = _info.TrialBalance.TaxSoftwareInterface.IsGlobalfx ? MessageId.GFID_CheckBalanceColumn : MessageId.ID_RenameColumnCANMsg;
          break;
        case EnumDynaCheckType.con_CheckBalanceFormula:
          if (_info.TrialBalance.TaxSoftwareInterface.TbView.Id != viewId ||
              _info.TrialBalance.TaxSoftwareInterface.Column.Id != columnId)
            return EnumDynaCheckResult.con_DynaCheckMsgNone;
          //CreateCDLMessage 3659, 3606
          messageId = _info.TrialBalance.TaxSoftwareInterface.IsGlobalfx ? MessageId.GFID_CheckBalanceFormula : MessageId.ID_ConvertingIntoEditableCell;
          break;
        case EnumDynaCheckType.con_CheckImportConversion:
          // CreateCDLMessage 3657, 3604
          messageId = _info.TrialBalance.TaxSoftwareInterface.IsGlobalfx ? MessageId.GFID_CheckImportConversion : MessageId.ID_ImportConversionCAN;
          break;
        case EnumDynaCheckType.con_CheckConSolidate:
          //CreateCDLMessage 3658, 3605
          messageId = _info.TrialBalance.TaxSoftwareInterface.IsGlobalfx ? MessageId.GFID_CheckConsolidate : MessageId.ID_ConsolidateCAN;
          break;
        default:
          // This branch handles the checks that have no case of their own (list view, grouping
          // list, external). The grouping list id is tested before the view id. For example, a
          // call with groupingListId 5 on a list whose id is 5 shows the list message, whatever
          // viewId is passed.
          if (_info.GroupingList.Id == groupingListId)
          {
            messageId = _info.TrialBalance.TaxSoftwareInterface.IsGlobalfx ? MessageId.GFID_CheckListView : MessageId.ID_RenameColumnCANMsg;
          }
          else if (_info.TrialBalance.TaxSoftwareInterface.TbView.Id == viewId)
          {
            messageId = _info.TrialBalance.TaxSoftwareInterface.IsGlobalfx ? MessageId.GFID_CheckBalanceViewType : MessageId.ID_RenameColumnCANMsg;
          }
          else
            return EnumDynaCheckResult.con_DynaCheckMsgNone;
          break;
      }

      // DefaultButton2 makes No the preselected answer. The int that HandleError returns is read
      // as a DialogResult.
      var dialogResult = (DialogResult) ErrorHandler.HandleError(
        messageId,
        MsgBoxStyle.Critical | MsgBoxStyle.Question | MsgBoxStyle.YesNo | MsgBoxStyle.DefaultButton2,
        "",
        "",
        false,
        3
      );

      // For import conflicts, the meaning of the answers is reversed: No breaks the link and
      // returns No, while Yes leaves the link alone. Any answer other than Yes, No or Cancel
      // yields None.
      if (eDynaLinkCheckType == EnumDynaCheckType.con_CheckGroupImportConflicts)
      {
        if (dialogResult == DialogResult.Yes)
          return EnumDynaCheckResult.con_DynaCheckMsgYes;

        if (dialogResult == DialogResult.Cancel)
          return EnumDynaCheckResult.con_DynaCheckMsgCancel;
        
        if (dialogResult != DialogResult.No)
          return EnumDynaCheckResult.con_DynaCheckMsgNone;

        BreakQuikLinkDynaLink();
        return EnumDynaCheckResult.con_DynaCheckMsgNo;
      }

      // For every other check, Yes breaks the link before it returns. No and Cancel leave the link
      // intact.
      switch (dialogResult)
      {
        case DialogResult.Yes:
          BreakQuikLinkDynaLink();
          return EnumDynaCheckResult.con_DynaCheckMsgYes;
        case DialogResult.No:
          return EnumDynaCheckResult.con_DynaCheckMsgNo;
        case DialogResult.Cancel:
          return EnumDynaCheckResult.con_DynaCheckMsgCancel;
      }

      return EnumDynaCheckResult.con_DynaCheckMsgNone;
    }

    /// <summary>
    /// This explicit interface form passes the check type only, so every id parameter stays -1.
    /// Only the checks that compare no ids (cut-and-paste, import conversion, consolidate) prompt
    /// unconditionally.
    /// </summary>
    EnumDynaCheckResult ITBQuickLinkUpdate.CheckDynalink(EnumDynaCheckType conCheckConSolidate)
    {
      return CheckDynalink(conCheckConSolidate);
    }

    /// <summary>
    /// The two early exits differ. A missing grouping list gives None, while a trial balance with
    /// no link gives Ok.
    /// </summary>
    public Infrastructure.GlobalEnums.EnumMessageResult CheckCriteria()
    {
      if (_info.GroupingList is null)
        return Infrastructure.GlobalEnums.EnumMessageResult.enmMessageResult_None;

      if (!_info.TrialBalance.TaxSoftwareInterface.IsDynaLinked)
        return Infrastructure.GlobalEnums.EnumMessageResult.enmMessageResult_Ok;

      switch (_info.TrialBalance.TaxSoftwareInterface.TaxVendor.TaxVendorId)
      {
        case (int)TaxVendor.Aus:
        case (int)TaxVendor.Usa:
          // Only links that are not Globalfx are checked here. A Globalfx link falls through to
          // the final None.
          if (!_info.TrialBalance.TaxSoftwareInterface.IsGlobalfx)
          {
            var result = _info.BreakOrRetryOrCancelIfTaxReturnNotOpen(true);

            if (result == Infrastructure.GlobalEnums.EnumMessageResult.enmMessageResult_Break)
              BreakQuikLinkDynaLink();

            return result;
          }
          break;
        case (int)TaxVendor.Can:
          {
            // The vendor component is created late-bound from its ProgID. If the object or the
            // login session is null, the method returns None without contacting the vendor.
            dynamic vendor = Activator.CreateInstance(ProgIdHelper.GetTypeFromProgID("CANDYNALINK.GaldalinCANDynalink"));
            if (vendor == null)
            {
              return Infrastructure.GlobalEnums.EnumMessageResult.enmMessageResult_None;
            }

            var session = vendor.Login("CANDYNALINK_LOGIN_KEY_PLACEHOLDER", string.Empty);
            if (session == null)
            {
              return Infrastructure.GlobalEnums.EnumMessageResult.enmMessageResult_None;
            }

            string binderGuid = _info.BinderGuid.ToString().ToUpper();
            string workpaperGuid = _info.WorkpaperGuid.ToString().ToUpper();
            // The update is sent with an empty line as a probe, and a return value of 1 brings up
            // the prompt. Break ends the loop after breaking the link, and Cancel or None returns
            // that answer. Any other answer probes again. A return value other than 1 exits the
            // loop, and the method returns None.
            while (Convert.ToInt32(vendor.SendTBUpdate(session, binderGuid, workpaperGuid, string.Empty)) == 1)
            {
              int result = ErrorHandler.HandleError(
                      MessageId.ID_CheckCanDynaLinkAvailability,
                      (MsgBoxStyle.OkCancel |
                      MsgBoxStyle.Critical |
                      MsgBoxStyle.Question |
                      MsgBoxStyle.YesNo),
                      string.Empty,
                      string.Empty,
                      true,
                      3);
              switch (result)
              {
                case (int)Infrastructure.GlobalEnums.EnumMessageResult.enmMessageResult_Break:
                  BreakQuikLinkDynaLink();
                  return (Infrastructure.GlobalEnums.EnumMessageResult)result;

                case (int)Infrastructure.GlobalEnums.EnumMessageResult.enmMessageResult_Cancel:
                case (int)Infrastructure.GlobalEnums.EnumMessageResult.enmMessageResult_None:
                  return (Infrastructure.GlobalEnums.EnumMessageResult)result;
              }
            }
          }
          break;

        default:
          return Infrastructure.GlobalEnums.EnumMessageResult.enmMessageResult_None;
      }

      return Infrastructure.GlobalEnums.EnumMessageResult.enmMessageResult_None;
    }

    /// <summary>
    /// The break request for this binder and workpaper goes through the request sink of
    /// Context.Instance. The using block disposes that instance once Handle returns.
    /// </summary>
    private void BreakQuikLinkDynaLink()
    {
      using (var context = Context.Instance)
      {
        var quickLinkDynaLinkBreakRequest = new QuikLinkDynaLinkBreakRequest
        {
          BinderGuid = _info.BinderGuid,
          WorkpaperGuid = _info.WorkpaperGuid
        };

        context.RequestSink.Handle(quickLinkDynaLinkBreakRequest);
      }
    }

    public void ResetTrialBalanceEntity()
    {
      if (_info.TrialBalance != null)
      {
        _info.TrialBalance.Reset();
      }
    }

    /// <summary>
    /// The single-item Update methods commit at once. Any ids queued earlier by Add calls are sent
    /// in the same commit.
    /// </summary>
    public void UpdateJournalEntry(int journalEntryNumber)
    {
      AddJournalEntryToUpdateList(journalEntryNumber);
      CommitUpdate();
    }

    public void UpdateAccount(int accountId)
    {
      AddAccountToUpdateList(accountId);
      CommitUpdate();
    }

    public void UpdateAccount(IAccountEntity account)
    {
      AddAccountToUpdateList(account);
      CommitUpdate();
    }

    public void UpdateGroup(int groupingListId, int groupId)
    {
      AddGroupOrSubgroupToUpdateList(groupingListId, groupId, false);
      CommitUpdate();
    }

    public void UpdateGroupWithSendToTax(int groupingListId, int groupId)
    {
      AddGroupOrSubgroupToUpdateList(groupingListId, groupId, true);
      CommitUpdate();
    }

    /// <summary>
    /// Every write-up entry of the given type contributes its account. Each account resolves to its
    /// group or subgroup as usual.
    /// </summary>
    public void AddWriteupJournalEntryTypeToUpdateList(int writeupJournalEntryType)
    {
      if (!ValidateUpdateCriteria())
        return;

      foreach (var wuje in from wuje in _info.TrialBalance.WriteUpJournalEntries
                           where wuje.JournalType.Id == writeupJournalEntryType
                           select wuje)
        AddAccountToUpdateList(wuje.Account);
    }

    public void AddJournalEntryToUpdateList(int journalEntryNumber)
    {
      if (!ValidateUpdateCriteria())
        return;

      // An unknown entry number yields null, and the overload below returns quietly in that case.
      var journalEntry =
        _info.TrialBalance.JournalEntries.FirstOrDefault(je => je.JournalEntryNo == journalEntryNumber);

      AddJournalEntryToUpdateList(journalEntry);
    }

    public void AddJournalEntryToUpdateList(IJournalEntryEntity journalEntry)
    {
      if (!ValidateUpdateCriteria() || journalEntry is null)
        return;

      // Several lines that share an account add that account's group only once, because the
      // pending list skips ids it already holds.
      var accounts = from l in journalEntry.Lines
                     select l.Account;

      foreach (var a in accounts)
        AddAccountToUpdateList(a);
    }

    public void AddAccountToUpdateList(int accountId)
    {
      if (!ValidateUpdateCriteria())
        return;

      AddAccountToUpdateList(_info.TrialBalance.Accounts.FirstOrDefault(a => a.AccountIntId == accountId));
    }

    public void AddAccountToUpdateList(string accountCharNo)
    {
      if (!ValidateUpdateCriteria() || string.IsNullOrEmpty(accountCharNo))
        return;

      AddAccountToUpdateList(
        _info.TrialBalance.Accounts.FirstOrDefault(a => a.AccountCharNo == accountCharNo));
    }

    /// <summary>
    /// A subgroup mapping takes priority: the first subgroup, in any group, that maps the account
    /// is chosen. Only when no subgroup maps the account is the first group that maps it used. An
    /// account that nothing maps adds nothing.
    /// </summary>
    public void AddAccountToUpdateList(IAccountEntity account)
    {
      if (!ValidateUpdateCriteria() || account is null)
        return;

      var subgroup = _info.GroupingList.Groups.SelectMany(g => g.Subgroups).FirstOrDefault(sg =>
        sg.MappedAccounts.Any(a => a.AccountIntId == account.AccountIntId));

      if (subgroup != null)
      {
        AddSubgroupToUpdateList(subgroup, false);
        return;
      }

      var group =
        _info.GroupingList.Groups.FirstOrDefault(g =>
          g.MappedAccounts.Any(a => a.AccountIntId == account.AccountIntId));

      if (group != null)
        AddGroupToUpdateList(group, false);
    }

    public void AddGroupOrSubgroupToUpdateList(int groupingListId, int groupId, bool forceSendToTax)
    {
      // Ids from a grouping list other than the loaded one are ignored. Groups are searched before
      // subgroups, so a number that matches both picks the group.
      if (!ValidateUpdateCriteria() || _info.GroupingList.Id != groupingListId)
        return;

      var group = _info.GroupingList.Groups.FirstOrDefault(g => g.Id == groupId);

      if (group != null)
      {
        AddGroupToUpdateList(group, forceSendToTax);
        return;
      }

      var subgroup = _info.GroupingList.Groups.SelectMany(g => g.Subgroups)
        .FirstOrDefault(sg => sg.Id == groupId);

      if (subgroup != null)
        AddSubgroupToUpdateList(subgroup, forceSendToTax);
    }

    /// <summary>
    /// The subgroup is queued only when its parent's tax line is a detail line. Otherwise,
    /// including when the subgroup index matches nothing, the whole group is queued.
    /// </summary>
    public void AddGroupOrSubgroupToUpdateList(string groupIndex, string subgroupIndex)
    {
      if (!ValidateUpdateCriteria())
        return;

      var group = _info.GroupingList.Groups.FirstOrDefault(g => g.FirstLevelIndex == groupIndex);

      if (group is null)
        return;

      var subgroup = group.Subgroups.FirstOrDefault(sg => sg.SecondLevelIndex == subgroupIndex);
      if (subgroup != null && IsDetailSubgroup(subgroup))
        AddSubgroupToUpdateList(subgroup, false);
      else
        AddGroupToUpdateList(group, false);
    }

    /// <summary>
    /// A group is queued only when it goes to tax or the caller forces it.
    /// </summary>
    private void AddGroupToUpdateList(IGroupEntity group, bool forceSendToTax)
    {
      if (group != null && !_groupsToUpdate.Contains(group.Id))
      {
        if (forceSendToTax || group.SendToTax)
        {
          _groupsToUpdate.Add(group.Id);
          GaldalinTrace.WriteLineWithContext("Adding group " + group.Id, 0);
        }
      }
    }

    /// <summary>
    /// A subgroup under a tax line that is not a detail line is replaced by its parent group, and
    /// the force flag is carried over.
    /// </summary>
    private void AddSubgroupToUpdateList(ISubgroupEntity subgroup, bool forceSendToTax)
    {
      if (subgroup is null)
        return;

      if (!IsDetailSubgroup(subgroup))
      {
        AddGroupToUpdateList(subgroup.ParentGroup, forceSendToTax);
        return;
      }

      if (!_groupsToUpdate.Contains(subgroup.Id))
      {
        if (forceSendToTax || subgroup.SendToTax)
        {
          _groupsToUpdate.Add(subgroup.Id);
          GaldalinTrace.WriteLineWithContext("Adding subgroup " + subgroup.Id, 0);
        }
      }
    }

    /// <summary>
    /// Any missing link in the chain (subgroup, parent group or tax line) gives false. In that case
    /// the subgroup is treated as not being a detail subgroup.
    /// </summary>
    private static bool IsDetailSubgroup(ISubgroupEntity subgroup)
    {
      return subgroup != null && subgroup.ParentGroup != null && subgroup.ParentGroup.TaxLine != null &&
             subgroup.ParentGroup.TaxLine.Detail;
    }

    /// <summary>
    /// Groups are processed first, in grouping-list order, and then subgroups. UpdateTax runs after
    /// each line is appended, and the final call with flush set sends whatever is still buffered.
    /// </summary>
    public void CommitUpdate()
    {
      try
      {
        if (!ValidateUpdateCriteria())
          return;

        var compData = new StringBuilder();

        foreach (var g in _info.GroupingList.Groups.Where(g => _groupsToUpdate.Contains(g.Id)))
        {
          compData.Append(GetCompData(g));
          UpdateTax(ref compData);
        }

        foreach (var sg in _info.GroupingList.Groups.SelectMany(g => g.Subgroups).Where(sg =>
                   _groupsToUpdate.Contains(sg.Id)))
        {
          compData.Append(GetCompData(sg));
          UpdateTax(ref compData);
        }

        UpdateTax(ref compData, true);
      }
      finally
      {
        // The list is cleared even when validation fails or a send throws, so ids queued for a
        // failed commit are not retried later.
        _groupsToUpdate.Clear();
      }
    }

    private string GetCompData(IGroupEntity group)
    {
      switch (_info.TrialBalance.TaxSoftwareInterface.TaxVendor.TaxVendorId)
      {
        case (int)TaxVendor.Aus:
        case (int)TaxVendor.Usa:
          return TBCompFile.CreateGroupCompFileLine(group);
        case (int)TaxVendor.Can:
          return CreateCanGifiLine(group);

        default:
          return string.Empty;
      }
    }

    private string GetCompData(ISubgroupEntity subgroup)
    {
      switch (_info.TrialBalance.TaxSoftwareInterface.TaxVendor.TaxVendorId)
      {
        case (int)TaxVendor.Aus:
        case (int)TaxVendor.Usa:
          return TBCompFile.CreateSubgroupCompFileLine(subgroup);
        case (int)TaxVendor.Can:
          // Can data exists only at group level, so a subgroup sends its parent group's line.
          return CreateCanGifiLine(subgroup.ParentGroup);

        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// Vendors without a case get empty strings from GetCompData, so the length check returns early
    /// for them. A Can line is sent as soon as it is appended, and so is a Globalfx line. Other Aus
    /// or Usa data accumulates until it passes 30000 characters or a flush arrives. For example, a
    /// buffer of 29990 characters plus one 80-character line reaches 30070 and is sent, so a batch
    /// can exceed the limit by up to one line.
    /// </summary>
    private void UpdateTax(ref StringBuilder compData, bool flush = false)
    {
      if (compData.Length == 0)
        return;

      switch (_info.TrialBalance.TaxSoftwareInterface.TaxVendor.TaxVendorId)
      {
        case (int)TaxVendor.Aus:
        case (int)TaxVendor.Usa:
          if (!_info.TrialBalance.TaxSoftwareInterface.IsGlobalfx && !flush && compData.Length <= 30000)
            break;
          UpdateTaxLineInTaxPrep(compData.ToString());
          compData.Clear();
          break;
        case (int)TaxVendor.Can:
          UpdateCanTaxLine(compData.ToString());
          compData.Clear();
          break;
      }
    }

    private void UpdateTaxLineInTaxPrep(string compData)
    {
      if (string.IsNullOrEmpty(compData))
        return;

      if (_info.TrialBalance.TaxSoftwareInterface.IsGlobalfx)
      {
        // Six characters are taken from the data. For data of 80 characters or fewer, they are the
        // six that start eight characters from the end. For longer data, they are characters 73 to
        // 78, counted from 1. For a 100-character line, that means positions 73 through 78.
        var left = compData.Length <= 80
          ? Microsoft.VisualBasic.Strings.Left(Microsoft.VisualBasic.Strings.Right(compData, 8), 6)
          : Microsoft.VisualBasic.Strings.Mid(compData, 73, 6);
        SupportGFXDynalinkHelper.SaveGfxTrialBalanceChanges(compData, left, _info.BinderGuid, _info.WorkpaperGuid);
      }
      else
      {
        var taxApplication = TaxApplicationWrapperFactory.CreateTaxApplication(_info.TrialBalance);
        var application = taxApplication.GetTaxApplication();
        var taxReturn = taxApplication.GetTaxReturn(application,
          _info.TrialBalance.TaxSoftwareInterface.TaxReturnId,
          _info.TrialBalance.TaxSoftwareInterface.TaxVendorYear.Year);

        // When no tax return matches the return id and year, the data is dropped and no message is
        // shown.
        if (taxReturn != null)
        {
          // The line count passed to the tax application is the number of newline characters in
          // the batch.
          var lineCount = compData.Count(c => c == '\n');
          GaldalinTrace.WriteLine("GaldalinEngagement: UpdateTaxLineInTaxPrep: Sending Line(s)....: " + lineCount);
          taxApplication.ProcessSmallVirtualCompFile(taxReturn, lineCount, compData);
        }
      }
    }

    private static string CreateCanGifiLine(IGroupEntity group)
    {
      // A group that is not sent to tax still gets a line, but with the value 0. For example,
      // group index 100 gives "100",0 with the index in quotes. This case arises when the group is
      // forced or when a subgroup's parent is used.
      var value = group.SendToTax ? (int)group.GetTaxBalance() : 0;
      var gifiLine = $"\"{group.FirstLevelIndex}\",{value}";
      GaldalinTrace.WriteLine(gifiLine);
      return gifiLine;
    }

    private void UpdateCanTaxLine(string sGifiLine)
    {
      if (string.IsNullOrEmpty(sGifiLine))
        return;

      // The component is created and logged in the same way as in CheckCriteria. A null object or
      // session drops the line and shows no message.
      dynamic vendor = Activator.CreateInstance(ProgIdHelper.GetTypeFromProgID("CANDYNALINK.GaldalinCANDynalink"));
      if (vendor == null)
        return;

      var session = vendor.Login("CANDYNALINK_LOGIN_KEY_PLACEHOLDER", string.Empty);
      if (session == null)
        return;

      string binderGuid = _info.BinderGuid.ToString().ToUpper();
      string workpaperGuid = _info.WorkpaperGuid.ToString().ToUpper();
      // While the send returns 1, the user is prompted. Only Break ends the loop early, after
      // breaking the link, and every other answer resends the same line.
      while (Convert.ToInt32(vendor.SendTBUpdate(session, binderGuid, workpaperGuid, sGifiLine)) == 1)
      {
        if (ErrorHandler.HandleError(
              MessageId.ID_CanDynaLinkUpdateFailed,
              (MsgBoxStyle.OkCancel | MsgBoxStyle.Critical | MsgBoxStyle.Question | MsgBoxStyle.YesNo),
              string.Empty,
              string.Empty,
              true,
              2) ==
            (int)Infrastructure.GlobalEnums.EnumMessageResult.enmMessageResult_Break)
        {
          BreakQuikLinkDynaLink();
          return;
        }
      }
    }

    /// <summary>
    /// CheckDynalink returns None both when no prompt was needed and when the dialog gave an
    /// unexpected answer.
    /// </summary>
    public enum EnumDynaCheckResult
    {
      con_DynaCheckMsgNone = 0,
      con_DynaCheckMsgYes = 1,
      con_DynaCheckMsgNo = 2,
      con_DynaCheckMsgCancel = 3,
      // Named by the grouping list deleter and numbered nowhere in the tree: each takes a number that collides with no
      // other.
      con_NeedToDelete = 4,
      con_DeleteRefused = 5,
      // Alias by which 009 names the answer of a trial balance that has no live link.
      NOLINKEXIST = con_DynaCheckMsgNone,
      // Alias by which 129's column setup names the answer that keeps the link (the user refused to break it).
      ccDynaBad = con_DynaCheckMsgNo,
    }

    /// <summary>
    /// Types without their own case in CheckDynalink, such as list view, grouping list and
    /// external, go through its default branch.
    /// </summary>
    public enum EnumDynaCheckType
    {
      con_CheckListView = 0,
      con_CheckBalanceColumn = 1,
      con_CheckGroupingList = 2,
      con_CheckConSolidate = 3,
      con_CheckImportConversion = 4,
      con_CheckBalanceFormula = 5,
      con_CheckGroupImportConflicts = 6,
      con_CheckCutAndPasteSubGroup = 7,
      con_CheckM3StatusOption = 8,
      // Named by 009 (the check for external links before an import) and numbered nowhere in the tree: 9 collides with
      // no other.
      EXTERNAL = 9,
      // Alias by which 129's column setup names the check of a balance column's formula (view id, column id).
      ccGarretOffsetSpecialSum = con_CheckBalanceFormula,
    }
  }
}
