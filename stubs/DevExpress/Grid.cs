// Stands in for the control suite's grid: the control, its columns, event arguments and drawing helpers (the view is in GridView.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}

namespace DevExpress.Utils.Drawing
{
    // Wraps the Graphics of one paint pass; brushes it creates are disposed with it.
    public class GraphicsCache : IDisposable
    {
        readonly List<IDisposable> owned = new List<IDisposable>();

        public GraphicsCache(Graphics graphics) { Graphics = graphics; }

        public Graphics Graphics { get; }

        public Brush GetGradientBrush(Rectangle rect, Color startColor, Color endColor, LinearGradientMode mode)
        {
            Brush brush = rect.Width > 0 && rect.Height > 0 ? new LinearGradientBrush(rect, startColor, endColor, mode) : (Brush)new SolidBrush(startColor);
            owned.Add(brush);
            return brush;
        }

        public void FillRectangle(Brush brush, Rectangle rect) => Graphics.FillRectangle(brush, rect);

        public void DrawImageUnscaled(Image image, Rectangle rect)
        {
            if (image != null)
                Graphics.DrawImageUnscaled(image, rect.X, rect.Y);
        }

        public void Dispose() => owned.ForEach(d => d.Dispose());
    }
}

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        public Font Font { get; set; }

        public virtual void DrawString(GraphicsCache cache, string text, Rectangle bounds, Brush brush)
        {
            using (var format = new StringFormat(StringFormatFlags.NoWrap) { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
                cache.Graphics.DrawString(text ?? string.Empty, Font ?? Control.DefaultFont, brush, bounds, format);
        }
    }
}

namespace DevExpress.XtraGrid
{
    public enum ColumnGroupInterval { Default, Value, DisplayText }
    public enum ColumnSortMode { Default, Value, DisplayText }

    // The control holds the data source and the scroll bars; its MainView paints it and handles its mouse and keys.
    public class GridControl : Control, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue + 1;

        BaseView mainView;
        object dataSource;
        int updateLock;
        bool initializing, pendingReset;

        public GridControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.Selectable | ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, true);
            BackColor = SystemColors.Window;
            VScroll.Visible = HScroll.Visible = false;
            VScroll.ValueChanged += (s, e) => Invalidate();
            HScroll.ValueChanged += (s, e) => Invalidate();
            Controls.Add(VScroll);
            Controls.Add(HScroll);
        }

        internal VScrollBar VScroll { get; } = new VScrollBar();
        internal HScrollBar HScroll { get; } = new HScrollBar();

        public BaseView MainView
        {
            get => mainView;
            set
            {
                mainView = value;
                value?.Attach(this);
                DataChanged(true);
            }
        }

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        public object DataSource
        {
            get => dataSource;
            set
            {
                if (dataSource is IBindingList old)
                    old.ListChanged -= OnListChanged;
                dataSource = value;
                if (value is IBindingList list)
                    list.ListChanged += OnListChanged;
                DataChanged(true);
            }
        }

        // The objects of the data source in source order.
        internal List<object> ReadSource()
        {
            var rows = new List<object>();
            object source = dataSource is IListSource ls ? ls.GetList() : dataSource;
            if (source is IEnumerable items)
                foreach (object o in items)
                    if (o != null) rows.Add(o);
            return rows;
        }

        void OnListChanged(object sender, ListChangedEventArgs e) => DataChanged(false);

        // reset: a new data source (selection cleared, first row focused); otherwise selection and focus follow their objects.
        void DataChanged(bool reset)
        {
            pendingReset |= reset;
            if (initializing || updateLock > 0 || mainView == null) return;
            reset = pendingReset;
            pendingReset = false;
            mainView.Reload(reset);
        }

        public void BeginUpdate() => updateLock++;

        public void EndUpdate()
        {
            if (updateLock > 0) updateLock--;
            DataChanged(false);
        }

        public void RefreshDataSource() => DataChanged(false);

        public void BeginInit() => initializing = true;

        public void EndInit()
        {
            initializing = false;
            DataChanged(false);
        }

        protected override bool IsInputKey(Keys keyData) => (keyData & Keys.KeyCode) == Keys.Up || (keyData & Keys.KeyCode) == Keys.Down || base.IsInputKey(keyData);
    }
}

namespace DevExpress.XtraGrid.Columns
{
    using DevExpress.Data;
    using DevExpress.XtraGrid.Views.Grid;

    public class OptionsColumn { public bool AllowEdit { get; set; } = true; public bool ReadOnly { get; set; } }

    public class GridColumn
    {
        bool visible;
        int visibleIndex = -1, width = 75;

        public string Caption { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public ColumnGroupInterval GroupInterval { get; set; }
        public ColumnSortMode SortMode { get; set; }
        internal GridView View { get; set; }

        // Showing a column without a position puts it at the end.
        public bool Visible
        {
            get => visible;
            set
            {
                if (value && visibleIndex < 0 && View != null)
                    visibleIndex = View.Columns.Count(c => c.Visible && c.VisibleIndex >= 0);
                visible = value;
                View?.LayoutChanged();
            }
        }

        public int VisibleIndex
        {
            get => visibleIndex;
            set { visibleIndex = value; View?.LayoutChanged(); }
        }

        public int Width
        {
            get => width;
            set { width = Math.Max(10, value); View?.LayoutChanged(); }
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        readonly GridView view;

        internal GridColumnCollection(GridView view) { this.view = view; }

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn c in columns)
                Add(c);
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            item.View = view;
            base.InsertItem(index, item);
            view.LayoutChanged();
        }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnSortInfoCollection : List<GridColumnSortInfo>
    {
        public void AddRange(GridColumnSortInfo[] items) => base.AddRange(items);
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    // A view shows the data of its GridControl and handles the control's painting and input.
    public abstract class BaseView : Component, ISupportInitialize
    {
        GridControl gridControl;

        public string Name { get; set; }

        public GridControl GridControl
        {
            get => gridControl;
            set
            {
                if (value != null && value.MainView == null)
                    value.MainView = this;
            }
        }

        internal virtual void Attach(GridControl control) => gridControl = control;
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
        internal abstract void Reload(bool reset);
    }

    public class RowObjectCustomDrawEventArgs : EventArgs
    {
        public int RowHandle { get; set; }
        public Rectangle Bounds { get; set; }
        public GraphicsCache Cache { get; set; }
        public AppearanceObject Appearance { get; set; }
        public object Info { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);

    public class RowAllowEventArgs : EventArgs
    {
        public RowAllowEventArgs(int rowHandle, bool allow)
        {
            RowHandle = rowHandle;
            Allow = allow;
        }

        public int RowHandle { get; }
        public bool Allow { get; set; }
    }

    public delegate void RowAllowEventHandler(object sender, RowAllowEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridGroupRowInfo
    {
        public GridColumn Column { get; set; }
        public Rectangle DataBounds { get; set; }
        public Rectangle ButtonBounds { get; set; }
    }
}
