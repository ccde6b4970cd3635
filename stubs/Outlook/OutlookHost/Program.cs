// Stand-in for Outlook and the VSTO runtime, no more: it loads ROOT/addin/MetaCleanForOutlook.dll,
// starts the add-in as VSTO does (Initialize, InitializeDataBindings, FinishInitialization, which
// raises Startup), builds its ribbons, raises their Load, prints them, runs one command and shuts
// the add-in down (OnShutdown).
//   mono OutlookHost.exe ROOT ribbon                  click the ribbon button
//   mono OutlookHost.exe ROOT send TO BODY [FILE...]  send a new mail; delivered mail lands in ROOT/outbox/N/
//   mono OutlookHost.exe ROOT idle MINUTES            stay started, so the add-in's timers run
// The sender of new mail is OUTLOOK_SENDER (default user@metaclean.example).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Office.Tools.Ribbon;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    public class Host : MarshalByRefObject, IServiceProvider
    {
        private readonly string root;
        private readonly Microsoft.Office.Tools.Outlook.Factory factory = new Microsoft.Office.Tools.Outlook.Factory();
        private object addIn;

        public Host(string root)
        {
            this.root = root;
            Application = new Outlook.Application(Environment.GetEnvironmentVariable("OUTLOOK_SENDER") ?? "user@metaclean.example", Path.Combine(root, "outbox"));
            Application.ItemSent += (mail, folder) => Console.WriteLine(folder == null
                ? "The add-in stopped the mail to " + mail.To
                : "Delivered to " + folder + ": to " + mail.To + ", attachments: " + string.Join(", ", mail.Attachments.Cast<Outlook.Attachment>().Select(a => a.FileName + " (" + a.Size + " bytes)")));
        }

        public Outlook.Application Application { get; private set; }

        public RibbonBase[] Ribbons { get { return factory.GetRibbonFactory().Ribbons.ToArray(); } }

        public object GetService(Type serviceType) { return serviceType == typeof(Outlook.Application) ? Application : null; }

        private void Call(string method)
        {
            try
            {
                addIn.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(addIn, null);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        public void Start()
        {
            Assembly assembly = Assembly.LoadFrom(Path.Combine(root, "addin", "MetaCleanForOutlook.dll"));
            Type type = assembly.GetTypes().First(t => t.IsDefined(typeof(Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute), false));
            addIn = Activator.CreateInstance(type, factory, (IServiceProvider)this);
            Call("Initialize");
            Call("InitializeDataBindings");
            Call("FinishInitialization");
            foreach (Type ribbon in assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(RibbonBase))))
            {
                Activator.CreateInstance(ribbon);
            }
            foreach (RibbonBase ribbon in Ribbons)
            {
                // Office passes the ribbon's onLoad callback a live IRibbonUI, but this host
                // passes null.
                ribbon.Ribbon_Load(null);
                foreach (RibbonTab tab in ribbon.Tabs)
                    foreach (RibbonGroup group in tab.Groups)
                        foreach (RibbonControl control in group.Items)
                            Console.WriteLine("Ribbon: " + tab.Label + " > " + group.Label + " > " + control.Label + " (" + (control.Enabled ? "enabled" : "disabled") + ")");
            }
        }

        public void ClickRibbon()
        {
            // In Outlook the user can press any button on the ribbon; this host presses only the
            // first RibbonButton it finds, and if that button is disabled, OnAction raises no
            // Click.
            RibbonButton button = Ribbons.SelectMany(r => r.Tabs).SelectMany(t => t.Groups).SelectMany(g => g.Items).OfType<RibbonButton>().First();
            if (!button.Enabled) Console.WriteLine("The button " + button.Label + " is disabled");
            button.OnAction();
        }

        public void Send(string to, string body, string[] files)
        {
            Outlook.MailItem mail = (Outlook.MailItem)Application.CreateItem(Outlook.OlItemType.olMailItem);
            mail.To = to;
            mail.Body = body;
            foreach (string file in files) mail.Attachments.Add(Path.GetFullPath(file));
            mail.Send();
        }

        public void Shutdown() { Call("OnShutdown"); }
    }

    // Apart from Host, so that the add-in's types load only once ROOT/addin can resolve them.
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 2 || !new[] { "ribbon", "send", "idle" }.Contains(args[1]) || (args[1] != "ribbon" && args.Length < 3))
            {
                Console.WriteLine("usage: OutlookHost ROOT ribbon | send TO BODY [FILE...] | idle MINUTES");
                return 2;
            }
            string addinFolder = Path.Combine(Path.GetFullPath(args[0]), "addin");
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string path = Path.Combine(addinFolder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(path) ? Assembly.LoadFrom(path) : null;
            };
            return Run(Path.GetFullPath(args[0]), args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int Run(string root, string[] args)
        {
            Host host = new Host(root);
            host.Start();
            if (args[1] == "ribbon") host.ClickRibbon();
            else if (args[1] == "send") host.Send(args[2], args.Length > 3 ? args[3] : "", args.Skip(4).ToArray());
            else System.Threading.Thread.Sleep(TimeSpan.FromMinutes(double.Parse(args[2], System.Globalization.CultureInfo.InvariantCulture)));
            host.Shutdown();
            return 0;
        }
    }
}
