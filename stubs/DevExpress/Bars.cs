// Stand-in for the control suite's bars, popup menus and tabbed document manager.
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraEditors.ButtonPanel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Top, Bottom, Left, Right }

    /// <summary>
    /// In this stub, bars, dock controls and items are only kept in lists and nothing draws them,
    /// unlike the suite's BarManager, which shows its bars on its Form.
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container) { container.Add(this); }
        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public List<BarItem> Items { get; } = new List<BarItem>();
        public Control Form { get; set; }
        public Bar MainMenu { get; set; }
        public int MaxItemId { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class Bar
    {
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarOptions OptionsBar { get; } = new BarOptions();
    }

    public class BarOptions
    {
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class BarDockControl : Control
    {
        public BarManager Manager { get; set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class BarItem
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public object Tag { get; set; }
        public event ItemClickEventHandler ItemClick;
        internal void PerformClick() => ItemClick?.Invoke(this, new ItemClickEventArgs(this));
    }

    public class BarButtonItem : BarItem { }

    public class PopupMenu : Component, ISupportInitialize
    {
        public PopupMenu(IContainer container) { container.Add(this); }
        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public List<BarItem> ItemLinks { get; } = new List<BarItem>();
        public void BeginInit() { }
        public void EndInit() { }

        readonly ContextMenuStrip menu = new ContextMenuStrip();

        /// <summary>
        /// In this stub, the menu is rebuilt from ItemLinks on every call, and each item appears
        /// only as a plain entry showing its caption. A click raises that item's ItemClick.
        /// </summary>
        public void ShowPopup(Point screenPoint)
        {
            menu.Items.Clear();
            foreach (BarItem item in ItemLinks)
                menu.Items.Add(item.Caption, null, (s, e) => item.PerformClick());
            menu.Show(screenPoint);
        }
    }
}

namespace DevExpress.XtraBars.Docking2010
{
    public enum ButtonStyle { PushButton, CheckButton }

    public delegate void BaseButtonEventHandler(object sender, BaseButtonEventArgs e);

    public class BaseButtonEventArgs : EventArgs
    {
        public BaseButtonEventArgs(IBaseButton button) { Button = button; }
        public IBaseButton Button { get; }
    }

    public class DocumentManager : Component
    {
        BaseView view;
        public Control ContainerControl { get; set; }
        public BaseView View { get => view; set { view = value; view.Manager = this; } }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views
{
    public abstract class BaseView : Component
    {
        public DocumentManager Manager { get; internal set; }
    }

    public class BaseDocument
    {
        internal TabPage Page;
        public string Caption { get => Page.Text; set => Page.Text = value; }
        public object Tag { get; set; }
        public Control Control { get; internal set; }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
    // Each document is a tab in the document manager's container.
    public class TabbedView : BaseView
    {
        readonly List<BaseDocument> documents = new List<BaseDocument>();
        TabControl tabs;
        public IReadOnlyList<BaseDocument> Documents => documents;
        public BaseDocument ActiveDocument => documents.FirstOrDefault(d => d.Page == tabs?.SelectedTab);

        public BaseDocument AddDocument(Control control)
        {
            if (tabs == null)
                Manager.ContainerControl.Controls.Add(tabs = new TabControl { Dock = DockStyle.Fill });
            BaseDocument document = new BaseDocument { Page = new TabPage(control.Name), Control = control };
            control.Dock = DockStyle.Fill;
            document.Page.Controls.Add(control);
            tabs.TabPages.Add(document.Page);
            documents.Add(document);
            return document;
        }

        public void ActivateDocument(Control control) => tabs.SelectedTab = documents.First(d => d.Control == control).Page;
    }
}
