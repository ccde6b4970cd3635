/*
 * Drives the add-in from inside its AppDomain. Start sets up the culture, console capture and the
 * registry trial value, then starts OutlookHost.Host on the install root while a Windows Forms
 * timer polls open windows every 100 ms. Message boxes are recorded as "title | text" and closed
 * with the next queued answer, or OK. Every other window except Loading gets the next script
 * queued under its type name, run through BeginInvoke on the window's thread. Dump lines and
 * message texts share one list, so Dialogs() returns them in the order they happened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AddIn.Tests
{
    /// <summary>
    /// Runs in the add-in's own AppDomain (ApplicationBase = ROOT/addin): starts it through the
    /// stand-in Outlook and plays the user, answering each dialog from a script so none is left
    /// waiting. Script steps for a window: "set:CONTROL=TEXT", "check:CONTROL=True|False",
    /// "click:CONTROL", "dump:CONTROL", "hide".
    /// </summary>
    public class Driver : MarshalByRefObject
    {
        /// <summary>
        /// Start redirects the console here, so Output() returns everything printed since then.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        /// <summary>
        /// Replies to message boxes, used in order; when the queue is empty a box is answered OK.
        /// </summary>
        private readonly Queue<string> answers = new Queue<string>();
        /// <summary>
        /// Keyed by the window's type name, with one step list used each time that window opens.
        /// </summary>
        private readonly Dictionary<string, Queue<string[]>> scripts = new Dictionary<string, Queue<string[]>>();
        private readonly List<string> dialogs = new List<string>();
        /// <summary>
        /// Tracks windows already being answered, so a window still visible on the next tick is not
        /// scripted twice; scripted windows leave the set once their steps have run, and message
        /// boxes never do.
        /// </summary>
        private readonly HashSet<Form> handled = new HashSet<Form>();
        private OutlookHost.Host host;
        private Timer timer;

        /// <summary>trialStartDaysAgo &lt; 0 starts from a registry without the add-in's key.</summary>
        public string Start(int trialStartDaysAgo, string uiCulture = "en-US")
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(uiCulture);
            Console.SetOut(output);
            // The false argument makes deleting a key that does not exist a no-op.
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Bradelix", false);
            if (trialStartDaysAgo >= 0)
            {
                var tools = new Tools.GeneralTools();
                // The key is read from a private static field of GeneralTools, so the stored value
                // is encrypted the way the add-in expects.
                string password = (string)typeof(Tools.GeneralTools).GetField("password", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                // Mode holds the trial start in milliseconds since the Unix epoch; for 40 that is
                // the current time minus forty days.
                long ms = (long)(DateTime.Now.AddDays(-trialStartDaysAgo) - new DateTime(1970, 1, 1)).TotalMilliseconds;
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Bradelix\MetaClean for Outlook"))
                {
                    key.SetValue("Mode", tools.EncryptText(ms.ToString(), password));
                }
            }
            // A Windows Forms timer ticks through this thread's message loop, so Play runs only
            // while this thread pumps messages.
            timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) => Play();
            timer.Start();
            // BaseDirectory is ROOT/addin/ with a trailing slash, and trimming it makes
            // GetDirectoryName return the root: /t/ROOT/addin/ gives /t/ROOT.
            host = new OutlookHost.Host(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/')));
            host.Start();
            // Read at once, so it holds only what startup printed.
            return Output();
        }

        public void Answer(params string[] replies) { foreach (string r in replies) answers.Enqueue(r); }

        public void Script(string form, params string[] steps)
        {
            if (!scripts.ContainsKey(form)) scripts[form] = new Queue<string[]>();
            scripts[form].Enqueue(steps);
        }

        public string[] Dialogs() { return dialogs.ToArray(); }

        public string Output() { return output.ToString(); }

        public void ClickRibbon() { host.ClickRibbon(); }

        /// <summary>Writes the pairs with SetCustomProperties and reads the file back with getCustomProperties.</summary>
        public string RoundTrip(params string[] pairs)
        {
            var form = (MetaCleanForOutlook.ConfigMetaClean)typeof(MetaCleanForOutlook.ThisAddIn).GetField("formularioConfiguracion").GetValue(GlobalAddIn());
            // Each pair splits at its first '=': keyWordsAlert=a=b gives the key keyWordsAlert and
            // the value a=b.
            form.SetCustomProperties(pairs.ToDictionary(p => p.Split('=')[0], p => p.Substring(p.IndexOf('=') + 1)), false);
            // The read-back is joined with newlines in the order getCustomProperties yields it.
            return string.Join("\n", form.getCustomProperties().Select(p => p.Key + "=" + p.Value));
        }

        public void Send(string to, string body, params string[] files) { host.Send(to, body, files); }

        public void Stop() { host.Shutdown(); timer.Stop(); }

        /// <summary>A field of ThisAddIn (static or of Globals.ThisAddIn), as text; dictionaries as key=value lines.</summary>
        public string Get(string field)
        {
            Type type = typeof(MetaCleanForOutlook.ThisAddIn);
            // All visibilities and both static and instance fields are searched, but the name must
            // exist.
            FieldInfo info = type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
            // Instance fields are read from the object that Globals.ThisAddIn returns.
            object value = info.GetValue(info.IsStatic ? null : GlobalAddIn());
            if (value is IDictionary<string, string> dict) return string.Join("\n", dict.Select(p => p.Key + "=" + p.Value));
            // A ResourceManager is reduced to its BaseName, which names the resource set picked
            // for the culture.
            if (value is System.Resources.ResourceManager rm) return rm.BaseName;
            // null is returned as null rather than as empty text, so a test can assert that a
            // field was never set.
            return value == null ? null : value.ToString();
        }

        /// <summary>Runs a periodic task of the add-in with a short interval, once, and waits for the run to end.</summary>
        public void RunPeriodicTask(string typeName)
        {
            Type type = typeof(MetaCleanForOutlook.ThisAddIn).Assembly.GetType("MetaCleanForOutlook.Utils." + typeName);
            // The task type is built with 50.0 as its only constructor argument and must expose
            // public worker and timer fields.
            object task = Activator.CreateInstance(type, 50.0);
            var worker = (System.ComponentModel.BackgroundWorker)type.GetField("worker").GetValue(task);
            var timerField = (System.Timers.Timer)type.GetField("timer").GetValue(task);
            DateTime limit = DateTime.Now.AddSeconds(30);
            bool started = false;
            // Polls every 5 ms and ends once the worker has been seen busy and then idle, or after
            // 30 seconds if no run is seen.
            while (DateTime.Now < limit && !(started && !worker.IsBusy))
            {
                // The timer is stopped on the first busy sighting, so no second run begins after
                // the first one ends.
                if (worker.IsBusy && !started) timerField.Stop();
                started |= worker.IsBusy;
                System.Threading.Thread.Sleep(5);
            }
        }

        private static object GlobalAddIn()
        {
            // Globals.ThisAddIn is a non-public static property, so it is read through reflection.
            return typeof(MetaCleanForOutlook.ThisAddIn).Assembly.GetType("MetaCleanForOutlook.Globals").GetProperty("ThisAddIn", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        private void Play()
        {
            try { PlayForms(); } catch (InvalidOperationException) { } // a form opened on another thread meanwhile
        }

        private void PlayForms()
        {
            // ToList takes a snapshot of OpenForms before any window is changed, keeping only
            // visible windows not already handled.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !handled.Contains(f)).ToList())
            {
                string type = form.GetType().Name;
                if (type == "MessageBoxForm")
                {
                    handled.Add(form);
                    // The shown text comes from the private msgbox_text field and gives entries
                    // such as "Activation Error | Activation code error".
                    dialogs.Add(form.Text + " | " + form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                    // Setting DialogResult closes a modal window with that result, and the answer
                    // must name a DialogResult member such as Yes, No or Cancel.
                    form.DialogResult = (DialogResult)Enum.Parse(typeof(DialogResult), answers.Count > 0 ? answers.Dequeue() : "OK");
                }
                else if (type != "Loading")
                {
                    // A window no script expects is closed at once, so no test is left waiting.
                    handled.Add(form);
                    // A window with no queued script just gets hide.
                    string[] steps = scripts.ContainsKey(type) && scripts[type].Count > 0 ? scripts[type].Dequeue() : new[] { "hide" };
                    // BeginInvoke runs the steps on the window's own thread after this tick
                    // returns, and removing the window from handled afterwards lets it be scripted
                    // again when it is shown again.
                    form.BeginInvoke((MethodInvoker)(() => { Run(form, steps); handled.Remove(form); }));
                }
            }
        }

        private void Run(Form form, string[] steps)
        {
            foreach (string step in steps)
            {
                // A step splits at its first ':' and its argument at its first '=', so
                // set:textBoxCompany=A=B sets the text A=B.
                string[] parts = step.Split(new[] { ':' }, 2);
                string[] arg = parts.Length > 1 ? parts[1].Split(new[] { '=' }, 2) : new string[0];
                // The control is found as a field of the window by name, and for hide, which has
                // no argument, it stays null.
                Control control = arg.Length > 0 ? (Control)form.GetType().GetField(arg[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(form) : null;
                // A step with an unknown verb falls through the switch and does nothing.
                switch (parts[0])
                {
                    case "set": control.Text = arg[1]; break;
                    case "check": ((CheckBox)control).Checked = bool.Parse(arg[1]); break;
                    // Invoking the protected OnClick raises the Click handlers as a user click
                    // would.
                    case "click": typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty }); break;
                    // Location and Size print as {X=..,Y=..} and {Width=..,Height=..}, which the
                    // layout test relies on.
                    case "dump": dialogs.Add(string.Join("|", control.Name, control.Location, control.Size, control.Text, control.Enabled)); break;
                    case "hide": form.Hide(); break;
                }
            }
        }
    }
}
