// Answers the add-in's windows as a user does, in turn as they open: each expected window (by its
// form's name, "MessageBox" for a message box) gets its answer; a message box nobody expects is
// printed and closed. A timer of the thread that shows the windows calls Answer. With
// EXAMPLE_SCREENSHOTS naming a folder, the screen is taken (/usr/bin/import) the first time each
// window opens. Used by the example and by tests/XLAddIn.Tests.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

internal static class Windows
{
    private static readonly Queue<(string Name, Action<Form> Answer)> Answers = new Queue<(string, Action<Form>)>();
    private static readonly HashSet<string> Shot = new HashSet<string>();
    private static Form _seen;

    /// <summary>How many expected windows have not opened yet.</summary>
    internal static int Waiting => Answers.Count;

    internal static void Expect(string name, Action<Form> answer) => Answers.Enqueue((name, answer));

    /// <summary>Forgets the windows still expected.</summary>
    internal static void Clear() => Answers.Clear();

    /// <summary>Answers the next window of the queue once it is open (after the ribbon callback's own code has returned to the window's loop).</summary>
    internal static void Answer()
    {
        List<Form> open = System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
        string name = Answers.Count > 0 ? Answers.Peek().Name : null;
        Form message = open.LastOrDefault(f => f.GetType().Name == "MessageBoxForm");
        if (message != null && name != "MessageBox")
        {
            Console.WriteLine("  unexpected message: " + MessageText(message));
            message.BeginInvoke(new Action(() => message.Controls.OfType<Button>().First().PerformClick()));
            return;
        }
        Form form = open.LastOrDefault(f => f.Name == name || name == "MessageBox" && f == message);
        if (form == null) return;
        if (form != _seen)
        {
            // A window that has just opened is answered at the next tick, once it is shown.
            _seen = form;
            return;
        }
        Action<Form> answer = Answers.Dequeue().Answer;
        string folder = Environment.GetEnvironmentVariable("EXAMPLE_SCREENSHOTS");
        if (!string.IsNullOrEmpty(folder) && name != "MessageBox" && Shot.Add(name))
        {
            form.Refresh();
            Process.Start("/usr/bin/import", $"-window root {Path.Combine(folder, name + ".png")}").WaitForExit();
        }
        form.BeginInvoke(answer, form);
    }

    /// <summary>The text of a message box (Mono's message box form keeps it in a field of its own).</summary>
    internal static string MessageText(Form box) => box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(box) as string ?? box.Text;

    internal static Control Find(Form form, string name) => form.Controls.Find(name, true).Single();

    /// <summary>Presses the button of that name or text.</summary>
    internal static void Press(Form form, string button) =>
        form.Controls.Find(button, true).OfType<Button>().Concat(All(form).OfType<Button>().Where(b => b.Text == button)).First().PerformClick();

    internal static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

    internal static DataTable Fields(Form form) => (DataTable)((DataGridView)Find(form, "gridFields")).DataSource;

    /// <summary>Focuses the report list's row of that report name.</summary>
    internal static void FocusReport(Form form, string reportName)
    {
        var grid = (DataGridView)Find(form, "gridControlReports");
        DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)((DataRowView)r.DataBoundItem)["REPORTNAME"] == reportName);
        grid.CurrentCell = row.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
    }

    /// <summary>Clicks the model of that title in the models form's tree (the standard models of the period with that index; a period of -1 is the user models' tab).</summary>
    internal static void PickModel(Form form, string tree, string title, int period)
    {
        ((TabControl)Find(form, "tabPaneStdModels")).SelectedIndex = period < 0 ? 0 : 1;
        if (period >= 0) ((ComboBox)Find(form, "cmbStdModelPeriod")).SelectedIndex = period;
        var view = (TreeView)Find(form, tree);
        view.Focus();
        view.SelectedNode = view.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).First(n => n.Text == title);
        typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { EventArgs.Empty });
    }
}
