using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the program's windows from a test: pumps the message loop and answers the modal
/// dialogs that the program opens, from a timer, by clicking the button with the given text.
/// </summary>
public static class UI
{
    public static void Pump(int times = 20)
    {
        for (int i = 0; i < times; i++) Application.DoEvents();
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
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            if (queue.Count == 0) { timer.Stop(); timer.Dispose(); return; }
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (known.Contains(f) || !f.Visible || !f.Modal) continue;
                Button b = Buttons(f).FirstOrDefault(x => x.Text.Replace("&", "") == queue.Peek());
                if (b == null) continue;
                seen.Add(string.Join("\n", Texts(f)));
                queue.Dequeue();
                b.PerformClick();
                return;
            }
        };
        timer.Start();
        return seen;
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
        foreach (Control x in c.Controls)
            foreach (string t in Texts(x)) yield return t;
    }
}
