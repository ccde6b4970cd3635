// Stand-in for the VSTO runtime types the add-in derives from and calls (Microsoft.Office.Tools*,
// Microsoft.VisualStudio.Tools.Applications.Runtime), compiled into the add-in. OutlookHost starts
// the add-in through them as the VSTO runtime does; only the members the add-in uses are here.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    /// <summary>Marks the class the runtime starts (the add-in's ThisAddIn).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index) { Index = index; }

        public int Index { get; private set; }
    }
}

namespace Microsoft.Office.Tools
{
    /// <summary>The cached-data store of a document; an Outlook add-in has none, so DataHost is null.</summary>
    public interface IDataHost
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object hostItem);
        void StartCaching(object hostItem, string memberName);
        void StopCaching(object hostItem, string memberName);
        bool IsCached(object hostItem, string memberName);
        bool NeedsFill(object hostItem, string memberName);
    }

    /// <summary>
    /// Unlike VSTO's collection, this one holds no task panes, and its init and dispose calls do
    /// nothing.
    /// </summary>
    public class CustomTaskPaneCollection : IDisposable
    {
        public void BeginInit() { }

        public void EndInit() { }

        public void Dispose() { }
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    public interface IFormRegion { }

    public class FormRegionCollectionBase : ReadOnlyCollection<IFormRegion>
    {
        public FormRegionCollectionBase(IList<IFormRegion> list) : base(list) { }
    }

    public class Factory
    {
        private readonly Ribbon.RibbonFactory ribbonFactory = new Ribbon.RibbonFactory();

        public Ribbon.RibbonFactory GetRibbonFactory() { return ribbonFactory; }

        /// <summary>
        /// Every argument is ignored, and each call returns a new, empty collection.
        /// </summary>
        public CustomTaskPaneCollection CreateCustomTaskPaneCollection(object primaryCookie, object host, string identifier, string name, object container)
        {
            return new CustomTaskPaneCollection();
        }
    }

    /// <summary>
    /// Base of ThisAddIn. The host calls Initialize, InitializeDataBindings and FinishInitialization
    /// (which raises Startup through OnStartup) in that order, and OnShutdown at the end.
    /// </summary>
    public abstract class OutlookAddInBase
    {
        private readonly IServiceProvider serviceProvider;

        protected OutlookAddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.serviceProvider = serviceProvider;
        }

        public event EventHandler Startup;

        public event EventHandler Shutdown;

        protected IDataHost DataHost { get { return null; } }

        protected T GetHostItem<T>(Type type, string primaryCookie) { return (T)serviceProvider.GetService(type); }

        protected virtual void Initialize() { }

        protected virtual void InitializeDataBindings() { }

        protected virtual void FinishInitialization() { }

        protected void BeginInit() { }

        protected void EndInit() { }

        protected virtual void OnStartup() { Startup?.Invoke(this, EventArgs.Empty); }

        protected virtual void OnShutdown() { Shutdown?.Invoke(this, EventArgs.Empty); }

        internal IList<IFormRegion> GetFormRegions() { return new List<IFormRegion>(); }

        /// <summary>
        /// In Outlook a window can carry registered form regions; here none ever does, because the
        /// collection type is always built over an empty list.
        /// </summary>
        internal object GetFormRegions(object windowOrInspector, Type type) { return Activator.CreateInstance(type, new List<IFormRegion>()); }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public enum RibbonControlIdType { Custom, Office }

    public class RibbonUIEventArgs : EventArgs { }

    public class RibbonControlEventArgs : EventArgs { }

    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }
    }

    public abstract class RibbonComponent
    {
        public string Name { get; set; }

        public string Label { get; set; }

        /// <summary>
        /// Layout calls do nothing here, since no ribbon is ever drawn.
        /// </summary>
        public void SuspendLayout() { }

        public void ResumeLayout(bool performLayout) { }

        public void PerformLayout() { }
    }

    public abstract class RibbonControl : RibbonComponent
    {
        public bool Enabled { get; set; } = true;
    }

    public class RibbonTab : RibbonComponent
    {
        public RibbonControlId ControlId { get; } = new RibbonControlId();

        public IList<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    public class RibbonGroup : RibbonComponent
    {
        public IList<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public class RibbonButton : RibbonControl
    {
        public event RibbonControlEventHandler Click;

        public Microsoft.Office.Core.RibbonControlSize ControlSize { get; set; }

        public Image Image { get; set; }

        public bool ShowImage { get; set; }

        /// <summary>Office's onAction callback: the user pressed the button.</summary>
        public void OnAction() { if (Enabled) Click?.Invoke(this, new RibbonControlEventArgs()); }
    }

    /// <summary>Creates ribbon controls and keeps the ribbons built on it.</summary>
    public class RibbonFactory
    {
        public IList<RibbonBase> Ribbons { get; } = new List<RibbonBase>();

        public RibbonTab CreateRibbonTab() { return new RibbonTab(); }

        public RibbonGroup CreateRibbonGroup() { return new RibbonGroup(); }

        public RibbonButton CreateRibbonButton() { return new RibbonButton(); }
    }

    public class RibbonBase : System.ComponentModel.Component
    {
        protected RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            factory.Ribbons.Add(this);
        }

        public event RibbonUIEventHandler Load;

        public RibbonFactory Factory { get; private set; }

        public string Name { get; set; }

        public string RibbonType { get; set; }

        public IList<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        /// <summary>
        /// As with the controls, these layout calls on the ribbon itself do nothing.
        /// </summary>
        public void SuspendLayout() { }

        public void ResumeLayout(bool performLayout) { }

        public void PerformLayout() { }

        /// <summary>Office's onLoad callback: the ribbon is shown for the first time.</summary>
        public void Ribbon_Load(Microsoft.Office.Core.IRibbonUI ribbonUI) { Load?.Invoke(this, new RibbonUIEventArgs()); }
    }

    public class RibbonCollectionBase
    {
        private readonly RibbonFactory factory;

        protected RibbonCollectionBase(RibbonFactory factory) { this.factory = factory; }

        // One Explorer window: every window shares the same ribbons.
        protected T GetRibbonContextCollection<T>(object context) where T : RibbonCollectionBase { return (T)this; }

        protected T GetRibbon<T>() where T : RibbonBase { return factory.Ribbons.OfType<T>().FirstOrDefault(); }
    }
}
