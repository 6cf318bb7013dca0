/*
 * Runs the WinForms program against a fresh temporary folder for each test and reaches private
 * fields and handlers through reflection. Dialogs answers modal forms from a queue, using a timer
 * that ticks inside their modal loops. Rows(sql) reads and writes the data file directly, and
 * WaitFor pumps messages until a condition holds. Tests run one at a time because Common's
 * settings are static and shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BestSinger.Tests
{
    /// <summary>
    /// Starts the program as Program.Main does, on a folder of its own, and works its forms as a
    /// user would: through their own handlers, answering each dialog that opens in turn.
    /// </summary>
    static class App
    {
        public static string NewFolder()
        {
            // The GUID in N format is 32 hex digits with no dashes, so each call produces a new
            // folder name.
            string folder = Path.Combine(Path.GetTempPath(), "bestsinger-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static Main Start(string folder = null)
        {
            // ProgramPath is static, so every form built after this uses the new folder's data
            // file until the next Start.
            Common.ProgramPath = folder ?? NewFolder();
            // Setting DBVersion to "2" makes ConnectionString include the password.
            Common.DBVersion = "2";
            return new Main();
        }

        public static T Get<T>(object o, string field)
        {
            // Walks from the object's own type up through its base types. A name that no type
            // declares ends in a NullReferenceException once the walk passes object.
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null)
                    return (T)f.GetValue(o);
            }
        }

        public static object Call(object o, string method, params object[] args)
        {
            // Searches the type's instance methods, public and non-public, and then the non-public
            // ones of its direct base type. It takes the first method with the same parameter
            // count where each argument is null or fits its parameter; when nothing matches, First
            // throws.
            MethodInfo m = o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .Concat(o.GetType().BaseType.GetMethods(BindingFlags.NonPublic | BindingFlags.Instance))
                .First(x => x.Name == method && x.GetParameters().Length == args.Length
                    && x.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok));
            return m.Invoke(o, args);
        }

        public static void Click(object form, string handler)
        {
            // Handlers run with a null sender and EventArgs.Empty.
            Call(form, handler, null, EventArgs.Empty);
        }

        public static void Text(Form form, string field, string text)
        {
            Get<Control>(form, field).Text = text;
        }

        /// <summary>Focuses the list row whose column holds the text, as a tap on it does.</summary>
        public static void Pick(object form, string list, int column, string text)
        {
            ListView lsv = Get<ListView>(form, list);
            // First throws if no row holds the text in that column.
            ListViewItem item = lsv.Items.Cast<ListViewItem>().First(i => i.SubItems[column].Text == text);
            item.Focused = true;
            item.Selected = true;
            // When the list has no window handle, the change is delivered by calling
            // OnSelectedIndexChanged directly; when it has one, this call is skipped.
            if (!lsv.IsHandleCreated)
                Call(lsv, "OnSelectedIndexChanged", EventArgs.Empty);
        }

        public static List<string[]> Rows(ListView lsv)
        {
            return lsv.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToList();
        }

        /// <summary>Reads the data file directly, as it lies on disk.</summary>
        public static List<string[]> Rows(string sql)
        {
            List<string[]> rows = new List<string[]>();
            // Plain SQLite skips the user_version check that SqlCeConnection.Open makes, so no
            // password is given here. Writes such as DELETE or INSERT also run through this
            // method.
            using (SqliteConnection con = new SqliteConnection("Data Source=" + Path.Combine(Common.ProgramPath, Common.DataFileName)))
            {
                con.Open();
                SqliteCommand cmd = con.CreateCommand();
                cmd.CommandText = sql;
                using (SqliteDataReader dr = cmd.ExecuteReader())
                    while (dr.Read())
                        rows.Add(Enumerable.Range(0, dr.FieldCount).Select(i => dr[i].ToString()).ToArray());
            }
            return rows;
        }

        public static string Scalar(string sql)
        {
            // Returns the first column of the first row, or null when no row comes back.
            return Rows(sql).Select(r => r[0]).FirstOrDefault();
        }

        /// <summary>
        /// Setting DialogResult on a modal form closes it with that result.
        /// </summary>
        public static readonly Action<Form> Yes = f => f.DialogResult = DialogResult.Yes;
        public static readonly Action<Form> No = f => f.DialogResult = DialogResult.No;
        public static readonly Action<Form> Ok = f => f.DialogResult = DialogResult.OK;

        /// <summary>Answers a file dialog with this path, as typing it and pressing its button does.</summary>
        public static Action<Form> Choose(FileDialog dialog, string path)
        {
            return f =>
            {
                // The returned action ignores the form it receives and works the captured dialog
                // instead: it fills the dialog's private file-name box, then presses its open or
                // save button.
                Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
                Call(dialog, "OnClickOpenSaveButton", null, EventArgs.Empty);
            };
        }

        /// <summary>
        /// Runs act while a timer answers each modal form that opens, in turn (a message box
        /// not answered is answered No), and returns the text of each one: a message box's
        /// message, another form's caption.
        /// </summary>
        public static List<string> Dialogs(Action act, params Action<Form>[] answers)
        {
            List<string> seen = new List<string>();
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            HashSet<Form> done = new HashSet<Form>();
            Exception failed = null;
            // A WinForms timer ticks on the UI thread, including inside a modal form's message
            // loop, which is how answers reach the dialogs that act opens.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // The done set makes sure each form is counted and answered only once, even
                    // though it stays open across several ticks.
                    if (!f.Modal || !f.Visible || !done.Add(f))
                        continue;
                    // Only a message box form has a private msgbox_text field, so finding it
                    // decides whether the message or the caption is recorded.
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    lock (seen)
                        seen.Add(text != null ? (string)text.GetValue(f) : f.Text);
                    // Answers are used in the order the forms appear, and once the queue is empty
                    // every form is answered No.
                    Action<Form> answer = queue.Count > 0 ? queue.Dequeue() : No;
                    // BeginInvoke runs the answer after this tick returns, on the form's own loop.
                    // If an answer fails, the first failure is kept and the form is closed so act
                    // can return.
                    f.BeginInvoke((Action)(() =>
                    {
                        try { answer(f); }
                        catch (Exception e) { failed = failed ?? e; f.Close(); }
                    }));
                }
            };
            timer.Start();
            try
            {
                act();
            }
            finally
            {
                // Stopping the timer in finally means no tick fires after act, even when act
                // throws.
                timer.Stop();
                timer.Dispose();
            }
            // A recorded answer failure is rethrown only after act has returned.
            if (failed != null)
                throw new Exception("a dialog's answer failed", failed);
            return seen;
        }

        /// <summary>Lets the forms run until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                // Fails the test once the deadline passes; the default is 60 seconds.
                Assert.True(DateTime.Now < end, "timed out");
                // DoEvents lets queued messages and timer ticks run between checks, which are 20
                // ms apart.
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }
    }
}
