// Stands in for the control suite's grid: control, columns, event arguments, drawing helpers (the view is in GridView.cs).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.Data
{
    /// <summary>
    /// Data holders, plus a grid control that keeps the data source and a scroll bar and leaves
    /// reloading, painting and mouse handling to its main view; nested BeginUpdate calls hold
    /// reloads back until the matching EndUpdate.
    /// </summary>
    public enum ColumnSortOrder { None, Ascending, Descending }
}

namespace DevExpress.Utils.Drawing
{
    // The Graphics of one paint pass; the brushes it makes are disposed with it.
    public class GraphicsCache : IDisposable
    {
        readonly List<Brush> brushes = new List<Brush>();

        public GraphicsCache(Graphics graphics) { Graphics = graphics; }

        public Graphics Graphics { get; }

        public Brush GetGradientBrush(Rectangle rect, Color startColor, Color endColor, LinearGradientMode mode)
        {
            Brush brush = new LinearGradientBrush(rect, startColor, endColor, mode);
            brushes.Add(brush);
            return brush;
        }

        public void FillRectangle(Brush brush, Rectangle rect) => Graphics.FillRectangle(brush, rect);

        public void DrawImageUnscaled(Image image, Rectangle rect) => Graphics.DrawImageUnscaled(image, rect.X, rect.Y);

        public void Dispose() => brushes.ForEach(b => b.Dispose());
    }
}

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        static readonly StringFormat Format = new StringFormat(StringFormatFlags.NoWrap) { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter };

        public Font Font { get; set; }

        public virtual void DrawString(GraphicsCache cache, string text, Rectangle bounds, Brush brush) => cache.Graphics.DrawString(text, Font, brush, bounds, Format);
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// The suite's ColumnGroupInterval also offers date and alphabetical intervals, but here
    /// GroupInterval and SortMode are only stored, and the view always groups by a value's text.
    /// </summary>
    public enum ColumnGroupInterval { Default, Value, DisplayText }
    public enum ColumnSortMode { Default, Value, DisplayText }

    // Holds the data source and the scroll bar; its MainView does the rest.
    public class GridControl : Control, ISupportInitialize
    {
        /// <summary>
        /// This is int.MinValue + 1, while the suite's InvalidRowHandle is int.MinValue, so code
        /// that compares against the literal number sees a different value.
        /// </summary>
        public const int InvalidRowHandle = int.MinValue + 1;

        BaseView mainView;
        object dataSource;
        int updateLock;

        public GridControl()
        {
            DoubleBuffered = true;
            VScroll.ValueChanged += (s, e) => Invalidate();
            Controls.Add(VScroll);
        }

        internal VScrollBar VScroll { get; } = new VScrollBar { Dock = DockStyle.Right, Visible = false };

        public BaseView MainView
        {
            get => mainView;
            set
            {
                mainView = value;
                value.GridControl = this;
                value.Attach();
                DataChanged();
            }
        }

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        public object DataSource
        {
            get => dataSource;
            set
            {
                if (dataSource is IBindingList oldList)
                    oldList.ListChanged -= OnListChanged;
                dataSource = value;
                if (value is IBindingList list)
                    list.ListChanged += OnListChanged;
                DataChanged();
            }
        }

        void OnListChanged(object sender, ListChangedEventArgs e) => DataChanged();

        void DataChanged()
        {
            if (updateLock == 0)
                mainView?.Reload();
        }

        public void BeginUpdate() => updateLock++;

        public void EndUpdate()
        {
            updateLock--;
            DataChanged();
        }

        public void RefreshDataSource() => DataChanged();

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn { public bool AllowEdit { get; set; } = true; public bool ReadOnly { get; set; } }

    public class GridColumn
    {
        public string Caption { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public ColumnGroupInterval GroupInterval { get; set; }
        public ColumnSortMode SortMode { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 75;
        internal Rectangle HeaderBounds { get; set; }
    }

    public class GridColumnCollection : List<GridColumn> { }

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

    public class GridColumnSortInfoCollection : List<GridColumnSortInfo> { }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }

        internal abstract void Attach();
        public void BeginInit() { }
        public void EndInit() { }
        internal abstract void Reload();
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
