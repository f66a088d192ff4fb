using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DeletePPBalances;
using Xunit;

public class FormDeletePPBalancesTests
{
    /// <summary>
    /// Reaches the form's private controls and handlers as well as public ones.
    /// </summary>
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

    // Mono's WinForms keeps to the thread that first made a window: every test runs its form work on one thread.
    static readonly System.Collections.Concurrent.BlockingCollection<Action> uiWork = new System.Collections.Concurrent.BlockingCollection<Action>();
    /// <summary>
    /// Starts the single thread that drains uiWork. It is a background thread so it does not keep
    /// the test process alive.
    /// </summary>
    static FormDeletePPBalancesTests()
    {
        new System.Threading.Thread(() => { foreach (var work in uiWork.GetConsumingEnumerable()) work(); }) { IsBackground = true }.Start();
    }

    /// <summary>
    /// Blocks until the action has run on the UI thread. Any exception is rethrown here with its
    /// original stack, so assertion failures reach xUnit.
    /// </summary>
    static void OnUiThread(Action action)
    {
        Exception error = null;
        using (var done = new System.Threading.ManualResetEventSlim())
        {
            // done is set in finally, so a throwing action cannot leave Wait blocked.
            uiWork.Add(() => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } });
            done.Wait();
        }
        if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
    }

    static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);
    static object Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, Any).Invoke(o, args);

    /// <summary>
    /// Each row is a period and a column text. The third sub-item is always "1.00".
    /// </summary>
    static ListView Fill(FormDeletePPBalances form, params string[][] rows)
    {
        var list = Field<ListView>(form, "listViewSelection");
        form.CreateControl();
        var handle = list.Handle; // the selection is kept once the list has a window
        foreach (var r in rows)
        {
            var item = new ListViewItem(r[0]);
            item.SubItems.Add(r[1]);
            item.SubItems.Add("1.00");
            list.Items.Add(item);
        }
        return list;
    }

    // Runs an action that ends in a message box; closes the box and returns its text.
    static string RunClosingMessageBox(Action action)
    {
        string text = null;
        // A WinForms Timer ticks through the UI thread's message loop, which the modal box keeps
        // running. So this only works when called on the UI thread.
        var timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                // The box is recognised by its type name. Its text is the first non-null string
                // field that differs from the caption, falling back to the caption.
                if (!f.GetType().Name.Contains("MessageBox")) continue;
                text = f.GetType().GetFields(Any).Where(x => x.FieldType == typeof(string))
                    .Select(x => (string)x.GetValue(f)).FirstOrDefault(v => v != null && v != f.Text) ?? f.Text;
                f.Close();
            }
        };
        timer.Start();
        // The timer is stopped even if the action throws, so it cannot close boxes opened by later
        // code.
        try { action(); } finally { timer.Stop(); }
        return text;
    }

    [Fact]
    public void Delete_without_a_server_counts_each_selected_column_as_an_error_and_clears_the_list() => OnUiThread(() =>
    {
        using (var form = new FormDeletePPBalances())
        {
            // With no server, every selected column is counted as an error. Afterwards the list is
            // emptied.
            var list = Fill(form, new[] { "1", "[UNADJ] / [ADJ] / [FINAL] / [FTAX] / [CONSOL] Prior Period [1]" });
            list.Items[0].Selected = true;
            Call(form, "SetUiValues");

            var message = RunClosingMessageBox(() => Call(form, "buttonDelete_Click", null, EventArgs.Empty));

            Assert.Contains("Total number of columns selected: 1", message);
            Assert.Contains("removed successfully: 0", message);
            Assert.Contains("produced an error: 1", message);
            Assert.Empty(list.Items);
        }
    });

    // Selecting an UNA column of a period needs every listed column of that period selected.
    [Theory]
    [InlineData(new[] { 0 }, "1", false)]
    [InlineData(new[] { 0, 1 }, "0", true)]
    [InlineData(new[] { 1 }, "0", true)]
    [InlineData(new[] { 2 }, "0", true)]
    public void Delete_is_allowed_only_when_no_selected_column_is_invalid(int[] selected, string invalid, bool deleteEnabled) => OnUiThread(() =>
    {
        using (var form = new FormDeletePPBalances())
        {
            // Period 1 has an UNA column (0) and a BEGIN column (1); period 2 has only an UNA
            // column (2). Selecting 0 alone leaves column 1 unselected, giving one invalid column
            // and a disabled Delete button.
            var list = Fill(form,
                new[] { "1", "[UNADJ] / [ADJ] Prior Period [1]" },
                new[] { "1", "[BEGIN] / [PRE-CONSOL] Prior Period [1]" },
                new[] { "2", "[UNADJ] / [ADJ] Prior Period [2]" });
            foreach (var i in selected) list.Items[i].Selected = true;

            Call(form, "SetUiValues");

            Assert.Equal(invalid, Field<TextBox>(form, "textBoxInvalid").Text);
            Assert.Equal(deleteEnabled, Field<Button>(form, "buttonDelete").Enabled);
        }
    });

    // Columns sort as ordinal text ("10" before "9"); descending turns the order round.
    [Theory]
    [InlineData(SortOrder.Ascending, -1)]
    [InlineData(SortOrder.Descending, 1)]
    public void Sorting_compares_column_text_ordinally_in_the_chosen_direction(SortOrder order, int sign)
    {
        // The comparer is a private nested type, built from a column index (0) and a sort order.
        var comparerType = typeof(FormDeletePPBalances).GetNestedType("ListViewItemComparer", BindingFlags.NonPublic);
        var comparer = (IComparer)Activator.CreateInstance(comparerType, 0, order);

        // Ordinally '1' < '9', so "10" sorts first: the result is negative ascending and positive
        // descending.
        var result = comparer.Compare(new ListViewItem("10"), new ListViewItem("9"));

        Assert.Equal(sign, Math.Sign(result));
    }
}
