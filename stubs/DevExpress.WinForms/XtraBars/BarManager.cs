// Stand-in for DevExpress.XtraBars: the bar manager with its items, a popup menu of bar buttons
// (a ContextMenuStrip) and the tab pane of navigation pages (a TabControl).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager() { }

        public BarManager(IContainer container) { container?.Add(this); }

        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public List<BarItem> Items { get; } = new List<BarItem>();
        /// <summary>
        /// Setting Form does nothing further here, whereas DevExpress places the manager's dock
        /// controls on that form.
        /// </summary>
        public Control Form { get; set; }
        public int MaxItemId { get; set; }

        public void BeginInit() { }

        public void EndInit() { }
    }

    /// <summary>An edge of the form where bars dock; takes no room here.</summary>
    public class BarDockControl : Control
    {
        public BarManager Manager { get; set; }
    }

    public class BarItem : Component
    {
        public string Caption { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }

        public event ItemClickEventHandler ItemClick;

        public void PerformClick() => ItemClick?.Invoke(this, new ItemClickEventArgs(this));
    }

    public class BarButtonItem : BarItem { }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }

        public BarItem Item { get; }
    }

    public class PopupMenu : Component, ISupportInitialize
    {
        public PopupMenu() { }

        public PopupMenu(IContainer container) { container?.Add(this); }

        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        public BarManager Manager { get; set; }
        public string Name { get; set; }

        /// <summary>Shows the menu's items at a point of the screen.</summary>
        public void ShowPopup(Point point)
        {
            // A new ContextMenuStrip is built from the links' captions on every call, so only
            // captions are carried over, unlike the menu DevExpress draws itself.
            var menu = new ContextMenuStrip();
            foreach (var link in LinksPersistInfo)
                menu.Items.Add(link.Item.Caption, null, (s, e) => link.Item.PerformClick());
            menu.Show(point);
        }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }

        public BarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
}

namespace DevExpress.XtraBars.Navigation
{
    public class NavigationPageBase : TabPage
    {
        public string Caption { get => Text; set => Text = value; }
    }

    public class TabNavigationPage : NavigationPageBase { }

    public class TabPane : TabControl, ISupportInitialize
    {
        public TabPane() { Pages = new PageCollection(this); }

        public PageCollection Pages { get; }
        public Size RegularSize { get; set; }

        public NavigationPageBase SelectedPage
        {
            get => SelectedTab as NavigationPageBase;
            set => SelectedTab = value;
        }

        public void BeginInit() { }

        public void EndInit() { }

        public class PageCollection
        {
            private readonly TabPane _owner;

            internal PageCollection(TabPane owner) { _owner = owner; }

            /// <summary>The pane's tabs are these pages alone: one only added to its controls is no tab.</summary>
            public void AddRange(NavigationPageBase[] pages)
            {
                _owner.TabPages.Clear();
                _owner.TabPages.AddRange(pages);
            }
        }
    }
}
