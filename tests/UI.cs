using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the program's windows from a test: pumps the message loop and answers the modal
/// dialogs that the program opens, from a timer, by clicking the button with the given text.
/// </summary>
public static class UI
{
    /// <summary>
    /// A fresh folder for the program's settings and installed files, so that tests never touch
    /// the user's own (Mono takes both folders from these variables).
    /// </summary>
    public static readonly string Home = Path.Combine(Path.GetTempPath(), "pmu-tests-" + Guid.NewGuid().ToString("N"));

    static UI()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Home, "config"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Home, "data"));
        // Mono ends the message loop on an exception in a handler that nothing handles, and with
        // it the rest of the run: keep it for Pump to throw in the test that caused it.
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
        Application.ThreadException += (s, e) => { if (pending == null) pending = e.Exception; };
    }

    static Exception pending;
    static PaperManagementApplication.FormMain current;

    /// <summary>
    /// Builds the main window as Main does and shows it, with its tools.
    /// </summary>
    public static PaperManagementApplication.FormMain StartMain()
    {
        // One program per test: the last one's windows go, and so do their handlers of the
        // shared static events, which one program start never has to clear.
        if (current != null && !current.IsDisposed) current.Dispose();
        foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Dispose();
        foreach (FieldInfo f in typeof(PaperManagementApplication.MultiCastEventIssuer).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            f.SetValue(null, null);
        pending = null;
        var main = current = new PaperManagementApplication.FormMain();
        main.Show();
        Pump();
        return main;
    }

    /// <summary>A field of the program's object, private ones and its base classes' included.</summary>
    public static T Field<T>(object o, string name)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            if (f != null) return (T)f.GetValue(o);
        }
        throw new MissingFieldException(o.GetType().Name, name);
    }

    public static void Pump(int times = 20)
    {
        for (int i = 0; i < times; i++) Application.DoEvents();
        Exception e = pending;
        pending = null;
        if (e != null) throw new Exception("The program failed: " + e.Message, e);
    }

    /// <summary>
    /// Clicks the toolbar button of the tool T and returns the tool. A mouse click raises both the
    /// button's Click and its toolbar's ItemClicked, which PerformClick alone does not under Mono.
    /// </summary>
    public static T Tool<T>(PaperManagementApplication.FormMain main) where T : Form
    {
        ToolStripItem button = main.tstripPma.Items.Cast<ToolStripItem>().First(b => b.Tag is T);
        button.PerformClick();
        typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(main.tstripPma, new object[] { new ToolStripItemClickedEventArgs(button) });
        Pump();
        return (T)button.Tag;
    }

    /// <summary>
    /// Answers the next file dialog by typing the path into its file name box and pressing its
    /// Open or Save button.
    /// </summary>
    public static void AnswerFileDialog(string path)
    {
        System.Threading.Timer timer = null;
        timer = new System.Threading.Timer(_ =>
        {
            Form[] open;
            try { open = Application.OpenForms.Cast<Form>().ToArray(); }
            catch (InvalidOperationException) { return; }
            foreach (Form f in open)
            {
                if (f.IsDisposed || !f.IsHandleCreated || !f.Modal || !f.Visible || !(f.AcceptButton is Button)) continue;
                ComboBox name = f.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                if (name == null) continue;
                timer.Dispose();
                f.BeginInvoke((MethodInvoker)(() => { name.Text = path; ((Button)f.AcceptButton).PerformClick(); }));
                return;
            }
        }, null, 100, 100);
    }

    /// <summary>
    /// Answers the next modal dialogs in order, each by the button whose text (without '&')
    /// is given; returns the texts of the dialogs answered, filled in as they are answered.
    /// </summary>
    public static List<string> Answer(params string[] buttons)
    {
        var seen = new List<string>();
        var queue = new Queue<string>(buttons);
        var known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        var clicked = new Dictionary<Form, KeyValuePair<Button, DateTime>>();
        // A thread timer, since the dialog may run on another UI thread (the splash's) while
        // the test's thread waits for it.
        System.Threading.Timer timer = null;
        timer = new System.Threading.Timer(_ =>
        {
            lock (queue)
            {
                // Mono shows a dialog modal and visible a moment before its buttons take a click:
                // a click that the dialog missed is made again after a second.
                foreach (Form f in clicked.Keys.ToArray())
                {
                    if (f.IsDisposed || !f.Visible) clicked.Remove(f);
                    else if (DateTime.Now - clicked[f].Value > TimeSpan.FromSeconds(1)) Click(f, clicked[f].Key, clicked);
                }
                if (queue.Count == 0) { if (clicked.Count == 0) timer.Dispose(); return; }
                Form[] open;
                try { open = Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { return; }
                foreach (Form f in open)
                {
                    // Only the flags are read here: a call into another thread's form could
                    // wait on a thread that itself waits for the dialog.
                    if (known.Contains(f) || f.IsDisposed || !f.IsHandleCreated || !f.Modal || !f.Visible) continue;
                    Button b = Buttons(f).FirstOrDefault(x => x.Text.Replace("&", "") == queue.Peek());
                    if (b == null) continue;
                    known.Add(f);
                    seen.Add(string.Join("\n", Texts(f)));
                    queue.Dequeue();
                    Click(f, b, clicked);
                    if (queue.Count == 0) break;
                }
            }
        }, null, 100, 100);
        return seen;
    }

    static void Click(Form f, Button b, Dictionary<Form, KeyValuePair<Button, DateTime>> clicked)
    {
        clicked[f] = new KeyValuePair<Button, DateTime>(b, DateTime.Now);
        try
        {
            f.BeginInvoke((MethodInvoker)b.PerformClick);
        }
        catch (Exception) { }
    }

    static IEnumerable<Button> Buttons(Control c)
    {
        foreach (Control x in c.Controls)
        {
            if (x is Button) yield return (Button)x;
            foreach (Button y in Buttons(x)) yield return y;
        }
    }

    static IEnumerable<string> Texts(Control c)
    {
        yield return c.Text;
        // Mono's message box draws its text itself, from a private field.
        var field = c.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
        if (field != null) yield return (string)field.GetValue(c);
        foreach (Control x in c.Controls)
            foreach (string t in Texts(x)) yield return t;
    }
}
