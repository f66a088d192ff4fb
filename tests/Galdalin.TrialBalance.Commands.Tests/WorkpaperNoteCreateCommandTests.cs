using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Commands.WM;
using Galdalin.TrialBalance.Infrastructure;
using Xunit;

// The workpaper note command's availability rule: only in an engagement workpaper, not in trash or conflict, not in a
// finalized binder; the first failing check names the message.
public class WorkpaperNoteCreateCommandTests
{
    // Answers each property of the interface from the values given by name.
    class Props<T> : RealProxy
    {
        readonly Dictionary<string, object> _values;
        Props(Dictionary<string, object> values) : base(typeof(T)) { _values = values; }
        public static T Of(Dictionary<string, object> values) { return (T)new Props<T>(values).GetTransparentProxy(); }
        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            return new ReturnMessage(_values[call.MethodName.Substring(4)], null, 0, call.LogicalCallContext, call);
        }
    }

    [Theory]
    [InlineData(true, false, false, "WorkpaperNotes_AvailableOnlyInEngagement")]
    [InlineData(false, true, false, "WorkpaperNotes_NotValidFromWorkpaperInTrash")]
    [InlineData(false, false, true, "WorkpaperNotes_NotValidFromWorkpaperInFinalizedEngagement")]
    [InlineData(true, true, true, "WorkpaperNotes_AvailableOnlyInEngagement")]
    public void A_note_is_refused_by_the_first_failing_check(bool outsideEngagement, bool inTrash, bool finalized, string message)
    {
        var context = Props<ICommandContext>.Of(new Dictionary<string, object>
        {
            { "AvailableOnlyInEngagement", outsideEngagement },
            { "Workpaper", Props<IWorkpaperEntity>.Of(new Dictionary<string, object> { { "IsInTrashOrConflict", inTrash } }) },
            { "Binder", Props<IBinderEntity>.Of(new Dictionary<string, object> { { "IsFinalized", finalized } }) },
        });

        var e = Assert.Throws<ErrorMessageException>(() => WorkpaperNoteCreateCommand.Invoke(context));
        Assert.Equal(message, e.Message);
    }
}
