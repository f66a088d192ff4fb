using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models.TBLinkReplace;
using Galdalin.TrialBalance.BL.Office.TBLink;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.TBLinkReplace;
using Xunit;

namespace Galdalin.TrialBalance.UI.Tests
{
    public class TBLinkReplaceViewTests
    {
        /// <summary>An interface whose calls are answered by member name (the type's default where none is given) and recorded.</summary>
        private class Answering<T> : RealProxy
        {
            private readonly Dictionary<string, object> _answers;
            public readonly List<object[]> Calls = new List<object[]>();

            public Answering(Dictionary<string, object> answers) : base(typeof(T)) { _answers = answers; }

            public T Object => (T)GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // Each call is stored as its method name followed by its arguments, so c[0] is the
                // name and c[1] onward are the arguments.
                Calls.Add(new object[] { call.MethodName }.Concat(call.Args).ToArray());
                var type = ((MethodInfo)call.MethodBase).ReturnType;
                if (!_answers.TryGetValue(call.MethodName, out var answer) && type.IsValueType && type != typeof(void))
                    answer = Activator.CreateInstance(type);
                return new ReturnMessage(answer, null, 0, call.LogicalCallContext, call);
            }
        }

        private static IWorkpaperEntity Workpaper(string index, string name, bool isTrialBalance = true, bool inTrash = false) =>
            new Answering<IWorkpaperEntity>(new Dictionary<string, object>
            {
                { "get_Index", index }, { "get_Name", name }, { "get_IsTrialBalance", isTrialBalance }, { "get_IsInTrashOrConflict", inTrash },
            }).Object;

        /// <summary>
        /// OnClick is protected. Invoking it raises Click as a user click would, without showing
        /// the form.
        /// </summary>
        private static void Click(ButtonBase button) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });

        // The replace dialog as TBLinkReplaceOrchestrator wires it (not shown: its Load reads the localizer's resources and
        // the product's icon, which the tree does not hold), on a binder of workpapers and a document with no link selected.
        [Fact]
        public void Dialog_lists_the_live_trial_balances_refuses_selected_links_when_none_is_selected_and_replaces_with_the_pick()
        {
            var first = Workpaper("1", "Current");
            // With an empty index the display is the name alone ("Prior"). Index "1" gives "1
            // Current".
            var second = Workpaper("", "Prior");
            var binder = new Answering<IBinderEntity>(new Dictionary<string, object>
            {
                { "get_Workpapers", new List<IWorkpaperEntity> { second, Workpaper("0", "Trashed", inTrash: true), first, Workpaper("0", "Memo", isTrialBalance: false) } },
            }).Object;
            var context = new Answering<ICommandContext>(new Dictionary<string, object> { { "get_Binder", binder } }).Object;
            var action = new Answering<ITBLinkReplaceAction>(new Dictionary<string, object>());
            var errors = new Answering<IErrorHandler>(new Dictionary<string, object>());

            using (var view = new TBLinkReplaceView())
            {
                var model = new TBLinkReplaceModel(context) { LinkReplaceType = LinkReplaceType.ReplaceAllWithSameSectionLinkText };
                var presenter = new TBLinkReplacePresenter(context, model, view, errors.Object, action.Object);
                view.AttachToPresenter(presenter);
                presenter.RefreshView();

                var combo = (ComboBox)view.Controls.Find("_trialBalanceCombo", true)[0];
                Assert.Equal(new[] { "Prior", "1 Current" }, combo.Items.Cast<TrialBalanceLinkReplaceViewModel>().Select(tb => tb.Display));
                // The first listed trial balance is the initial pick.
                Assert.Same(second, view.TrialBalance.TrialBalance);

                Click((RadioButton)view.Controls.Find("_selectedLinksRadioButton", true)[0]);
                // With no link selected in the document, choosing selected links is refused with a
                // message. The choice then becomes All, not the type the model started with.
                Assert.Contains(errors.Calls, c => c[0].Equals("DisplayMessageBox") && c[1].Equals(MessageId.LinkReplaceNoSectionSelected));
                Assert.Equal(LinkReplaceType.All, view.LinkReplaceType);

                // Index 1 is "1 Current", so Replace must receive first.
                combo.SelectedIndex = 1;
                Click((Button)view.Controls.Find("_okButton", true)[0]);
                var replace = action.Calls.Single(c => c[0].Equals("Replace"));
                Assert.Same(first, replace[1]);
                Assert.Equal(LinkReplaceType.All, replace[2]);
            }
        }
    }
}
