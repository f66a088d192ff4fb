using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Commands.Office.TB;
using Galdalin.TrialBalance.Infrastructure;
using Microsoft.Office.Interop.Excel;
using Xunit;

// The sheet Excel has active; read late-bound, as the command reads ActiveSheet.
public class ActiveSheetStandIn
{
    public string Name { get; set; }
}

// An object of the host or the engagement that answers its properties from a table (defaults otherwise).
internal class StandIn : RealProxy
{
    readonly Dictionary<string, object> _values;
    StandIn(Type type, Dictionary<string, object> values) : base(type) { _values = values; }
    public static T Of<T>(Dictionary<string, object> values = null)
    {
        return (T)new StandIn(typeof(T), values ?? new Dictionary<string, object>()).GetTransparentProxy();
    }
    public override IMessage Invoke(IMessage msg)
    {
        var call = (IMethodCallMessage)msg;
        var returnType = ((MethodInfo)call.MethodBase).ReturnType;
        object value;
        // Every call is taken as a property getter, so the first four characters ("get_") are cut
        // off to find the key; a member name shorter than four characters would throw here. A
        // missing key answers null for a reference type and the default (false, 0) for a value
        // type.
        if (!_values.TryGetValue(call.MethodName.Substring(4), out value) && returnType.IsValueType && returnType != typeof(void))
            value = Activator.CreateInstance(returnType);
        return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
    }
}

public class TrialBalanceEditModeCommandExcelTests
{
    /// <summary>
    /// A trial balance workpaper open in Excel with the named sheet active. Any property not listed
    /// answers its default.
    /// </summary>
    static ICommandContextExcel TrialBalanceOpenAt(string activeSheet)
    {
        return StandIn.Of<ICommandContextExcel>(new Dictionary<string, object>
        {
            { "IsWorkpaper", true },
            { "Workpaper", StandIn.Of<IWorkpaperEntity>(new Dictionary<string, object> { { "IsTrialBalance", true } }) },
            { "Workbook", StandIn.Of<_Workbook>() },
            { "ExcelApp", StandIn.Of<_Application>(new Dictionary<string, object> { { "ActiveSheet", new ActiveSheetStandIn { Name = activeSheet } } }) },
        });
    }

    [Fact]
    public void Edit_mode_is_switched_only_from_the_account_detail_sheet_of_a_stored_trial_balance()
    {
        // The sheet name is checked before anything is read from the binder, so the refusal comes
        // first.
        var onSummary = Assert.Throws<ErrorMessageException>(() => TrialBalanceEditModeCommandExcel.Invoke(TrialBalanceOpenAt("Account Group Summary")));
        Assert.Equal("Trial balance edit mode may only be performed from the Account Detail sheet.", onSummary.Message);

        // On the account detail sheet the command goes on to the binder's trial balance, which this binder lacks.
        var noTrialBalance = Assert.Throws<ErrorMessageException>(() => TrialBalanceEditModeCommandExcel.Invoke(TrialBalanceOpenAt("Account Detail")));
        Assert.Equal(MessageId.Unable_to_find_a_selected_TB__Please_open_a_Trial_balance_and_click_the_selection_button.ToString(), noTrialBalance.Message);
    }
}
