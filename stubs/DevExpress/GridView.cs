// Stands in for the control suite's grid view: one grouping level, check-box selection, XML layouts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// Lists the bound rows, groups them under collapsible rows by the first sort column and paints
    /// everything itself: Reload rebuilds rows and groups, LayoutChanged rebuilds the shown lines
    /// and the scroll bar, and Draw paints from those, while the control's mouse events drive
    /// selection, column resizing and column dragging.
    /// </summary>
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }

    /// <summary>
    /// These options are only stored here, so no find panel, auto-filter row or variable row height
    /// ever appears, while the suite shows them when AlwaysVisible, ShowAutoFilterRow or
    /// RowAutoHeight is set.
    /// </summary>
    public class GridOptionsFind { public bool AlwaysVisible { get; set; } }
    /// <summary>
    /// MultiSelect is never read, so check-box, Ctrl and Shift selection work even when it is
    /// false, which the suite's view does not allow.
    /// </summary>
    public class GridOptionsSelection { public bool MultiSelect { get; set; } public GridMultiSelectMode MultiSelectMode { get; set; } }
    public class GridOptionsView { public bool RowAutoHeight { get; set; } public bool ShowAutoFilterRow { get; set; } }

    // Row handles: data rows 0..n-1, group rows -1, -2, ..., in display order. A reload clears the selection, focuses the first line.
    public class GridView : BaseView
    {
        const int RowHeight = 20, HeaderHeight = 22;

        class Group { public string Key; public int First, Count; public bool Expanded; }

        List<object> rows = new List<object>();
        readonly List<Group> groups = new List<Group>();
        readonly List<int> lines = new List<int>();
        readonly HashSet<int> selected = new HashSet<int>();
        readonly AppearanceObject appearance = new AppearanceObject();
        GridColumn groupColumn, resizeColumn, dragColumn;
        int focused, dragStartX;

        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
        public Rectangle CustomizationFormBounds { get; set; }
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public int GroupCount { get; set; }

        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
        public event RowAllowEventHandler GroupRowCollapsing;
        public event EventHandler EndGrouping;
        public event MouseEventHandler MouseMove;
        public event EventHandler DoubleClick;

        internal override void Attach()
        {
            GridControl.Paint += (s, e) => Draw(e.Graphics);
            GridControl.Resize += (s, e) => LayoutChanged();
            GridControl.MouseDown += OnMouseDown;
            GridControl.MouseMove += OnMouseMove;
            GridControl.MouseUp += OnMouseUp;
            GridControl.DoubleClick += (s, e) => DoubleClick?.Invoke(this, e);
        }

        Group GroupOf(int rowHandle) => groups.ElementAtOrDefault(-rowHandle - 1);

        // A group row has no record of its own.
        public object GetRow(int rowHandle) => rowHandle >= 0 ? rows.ElementAtOrDefault(rowHandle) : null;

        public int GetDataRowHandleByGroupRowHandle(int rowHandle) => GroupOf(rowHandle)?.First ?? GridControl.InvalidRowHandle;

        public bool GetRowExpanded(int rowHandle) => GroupOf(rowHandle)?.Expanded == true;

        public int FocusedRowHandle
        {
            get => focused;
            set
            {
                focused = value;
                Redraw();
            }
        }

        public void ExpandAllGroups()
        {
            groups.ForEach(g => g.Expanded = true);
            LayoutChanged();
        }

        public int[] GetSelectedRows() => selected.OrderBy(h => h).ToArray();

        public void SelectRow(int rowHandle)
        {
            selected.Add(rowHandle);
            Redraw();
        }

        public void ClearSelection()
        {
            selected.Clear();
            Redraw();
        }

        // Groups by the first sort column's text; EndGrouping's handlers may expand the collapsed groups.
        // As in WinForms' data binding, only a list is bound: a plain sequence shows no rows.
        internal override void Reload()
        {
            // A DataTable is an IListSource rather than an IList, so it also shows no rows here,
            // though the suite's grid binds it.
            rows = GridControl.DataSource is IList items ? items.Cast<object>().ToList() : new List<object>();
            groupColumn = GroupCount > 0 && SortInfo.Count > 0 ? SortInfo[0].Column : null;
            groups.Clear();
            if (groupColumn != null)
            {
                // Rows are reordered only when grouping, and then always ascending by text
                // whatever SortOrder says, whereas the suite's view sorts by every SortInfo entry
                // in its own direction.
                rows = rows.OrderBy(GroupKey, StringComparer.CurrentCulture).ToList();
                foreach (var group in rows.GroupBy(GroupKey, StringComparer.CurrentCulture))
                    groups.Add(new Group { Key = group.Key, First = rows.IndexOf(group.First()), Count = group.Count() });
            }
            selected.Clear();
            focused = groups.Count > 0 ? -1 : rows.Count > 0 ? 0 : GridControl.InvalidRowHandle;
            if (groupColumn != null)
                EndGrouping?.Invoke(this, EventArgs.Empty);
            LayoutChanged();
        }

        void ToggleGroup(int rowHandle)
        {
            Group group = GroupOf(rowHandle);
            var e = new RowAllowEventArgs(rowHandle, true);
            if (group.Expanded)
                GroupRowCollapsing?.Invoke(this, e);
            if (!e.Allow) return;
            group.Expanded = !group.Expanded;
            LayoutChanged();
        }

        static object ReadField(object row, string fieldName)
        {
            foreach (string part in fieldName.Split('.'))
                row = row == null ? null : TypeDescriptor.GetProperties(row)[part]?.GetValue(row);
            return row;
        }

        string GroupKey(object row) => Text(ReadField(row, groupColumn.FieldName));

        static string Text(object value) => value == null ? string.Empty : value is DateTime date ? date.ToShortDateString() : value.ToString();

        int CheckWidth => OptionsSelection.MultiSelectMode == GridMultiSelectMode.CheckBoxRowSelect ? 22 : 0;

        Rectangle LineBounds(int line) => new Rectangle(0, HeaderHeight + (line - GridControl.VScroll.Value) * RowHeight, GridControl.ClientSize.Width, RowHeight);

        List<GridColumn> VisibleColumns()
        {
            List<GridColumn> columns = Columns.Where(c => c.Visible && c.VisibleIndex >= 0 && c != groupColumn).OrderBy(c => c.VisibleIndex).ToList();
            int x = CheckWidth + (groupColumn != null ? 16 : 0);
            foreach (GridColumn column in columns)
            {
                column.HeaderBounds = new Rectangle(x, 0, column.Width, HeaderHeight);
                x += column.Width;
            }
            return columns;
        }

        // The displayed lines: data rows, or group rows each followed by its rows if expanded.
        void LayoutChanged()
        {
            lines.Clear();
            if (groupColumn == null)
                lines.AddRange(Enumerable.Range(0, rows.Count));
            for (int i = 0; i < groups.Count; i++)
            {
                lines.Add(-i - 1);
                if (groups[i].Expanded)
                    lines.AddRange(Enumerable.Range(groups[i].First, groups[i].Count));
            }
            VScrollBar bar = GridControl.VScroll;
            int page = Math.Max(1, (GridControl.ClientSize.Height - HeaderHeight) / RowHeight);
            bar.Visible = lines.Count > page;
            bar.Maximum = Math.Max(0, lines.Count - 1);
            bar.LargeChange = page;
            bar.Value = Math.Min(bar.Value, Math.Max(0, lines.Count - page));
            Redraw();
        }

        void Redraw() => GridControl.Invalidate();

        void Draw(Graphics graphics)
        {
            List<GridColumn> columns = VisibleColumns();
            appearance.Font = GridControl.Font;
            graphics.Clear(SystemColors.Window);
            graphics.FillRectangle(SystemBrushes.Control, 0, 0, GridControl.ClientSize.Width, HeaderHeight);
            using (var cache = new GraphicsCache(graphics))
            {
                foreach (GridColumn column in columns)
                {
                    ControlPaint.DrawBorder3D(graphics, column.HeaderBounds);
                    appearance.DrawString(cache, column.Caption, Rectangle.Inflate(column.HeaderBounds, -4, 0), SystemBrushes.ControlText);
                }
                for (int line = GridControl.VScroll.Value; line < lines.Count && LineBounds(line).Y < GridControl.ClientSize.Height; line++)
                {
                    if (lines[line] < 0)
                        DrawGroupRow(cache, lines[line], LineBounds(line));
                    else
                        DrawDataRow(cache, lines[line], LineBounds(line), columns);
                }
            }
        }

        // Unless a CustomDrawGroupRow handler paints the row (Handled), it shows "[+] Caption: value".
        void DrawGroupRow(GraphicsCache cache, int rowHandle, Rectangle bounds)
        {
            var info = new GridGroupRowInfo { Column = groupColumn, DataBounds = bounds, ButtonBounds = new Rectangle(bounds.X + 3, bounds.Y + 2, 16, 16) };
            var e = new RowObjectCustomDrawEventArgs { RowHandle = rowHandle, Bounds = bounds, Cache = cache, Appearance = appearance, Info = info };
            CustomDrawGroupRow?.Invoke(this, e);
            if (e.Handled) return;
            bool isFocused = rowHandle == focused;
            string text = (GetRowExpanded(rowHandle) ? "[-] " : "[+] ") + groupColumn.Caption + ": " + GroupOf(rowHandle).Key;
            cache.FillRectangle(isFocused ? SystemBrushes.Highlight : SystemBrushes.Control, bounds);
            appearance.DrawString(cache, text, Rectangle.Inflate(bounds, -3, 0), isFocused ? SystemBrushes.HighlightText : SystemBrushes.ControlText);
        }

        void DrawDataRow(GraphicsCache cache, int rowHandle, Rectangle bounds, List<GridColumn> columns)
        {
            bool isFocused = rowHandle == focused, isSelected = selected.Contains(rowHandle);
            cache.FillRectangle(isFocused ? SystemBrushes.Highlight : isSelected ? SystemBrushes.GradientInactiveCaption : SystemBrushes.Window, bounds);
            if (CheckWidth > 0)
                DrawCheck(cache, new Rectangle(0, bounds.Y, CheckWidth, bounds.Height), isSelected);
            foreach (GridColumn column in columns)
            {
                Rectangle cell = new Rectangle(column.HeaderBounds.X, bounds.Y, column.Width, bounds.Height);
                object value = ReadField(rows[rowHandle], column.FieldName);
                // ColumnEdit is never read, so a bool always shows a plain check box and any other
                // value shows its text, whereas the suite paints each cell through the column's
                // repository item.
                if (value is bool on)
                    DrawCheck(cache, cell, on);
                else
                    appearance.DrawString(cache, Text(value), Rectangle.Inflate(cell, -3, 0), isFocused ? SystemBrushes.HighlightText : SystemBrushes.WindowText);
            }
            cache.Graphics.DrawLine(SystemPens.ControlLight, 0, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
        }

        static void DrawCheck(GraphicsCache cache, Rectangle cell, bool on) =>
            ControlPaint.DrawCheckBox(cache.Graphics, cell.X + (cell.Width - 13) / 2, cell.Y + 3, 13, 13, on ? ButtonState.Checked : ButtonState.Normal);

        void OnMouseDown(object sender, MouseEventArgs e)
        {
            GridControl.Focus();
            if (e.Y < HeaderHeight)
            {
                if (e.Button != MouseButtons.Left) return;
                resizeColumn = VisibleColumns().LastOrDefault(c => Math.Abs(e.X - c.HeaderBounds.Right) <= 4);
                dragColumn = resizeColumn == null ? VisibleColumns().FirstOrDefault(c => c.HeaderBounds.Contains(e.Location)) : null;
                dragStartX = e.X;
                return;
            }
            int line = GridControl.VScroll.Value + (e.Y - HeaderHeight) / RowHeight;
            if (line >= lines.Count) return;
            int rowHandle = lines[line];
            if (rowHandle < 0 && e.Button == MouseButtons.Left && e.X < 24)
                ToggleGroup(rowHandle);
            // A right click on a selected row keeps the selection for the context menu.
            if (rowHandle >= 0 && (e.Button == MouseButtons.Left || !selected.Contains(rowHandle)))
                ClickSelect(rowHandle, e.X < CheckWidth || Control.ModifierKeys.HasFlag(Keys.Control), Control.ModifierKeys.HasFlag(Keys.Shift));
            FocusedRowHandle = rowHandle;
        }

        // Range adds the rows from the focused one to this; toggle adds or removes it; else it is selected alone.
        void ClickSelect(int rowHandle, bool toggle, bool range)
        {
            if (!toggle)
                selected.Clear();
            if (range && focused >= 0)
                selected.UnionWith(Enumerable.Range(Math.Min(focused, rowHandle), Math.Abs(focused - rowHandle) + 1));
            else if (!selected.Remove(rowHandle))
                selected.Add(rowHandle);
        }

        void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (resizeColumn != null)
            {
                resizeColumn.Width = Math.Max(20, e.X - resizeColumn.HeaderBounds.Left);
                Redraw();
            }
            MouseMove?.Invoke(this, e);
        }

        void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (dragColumn != null && Math.Abs(e.X - dragStartX) > 3)
            {
                List<GridColumn> order = VisibleColumns();
                int target = Math.Max(0, order.FindLastIndex(c => c.HeaderBounds.Left <= e.X));
                order.Remove(dragColumn);
                order.Insert(target, dragColumn);
                for (int i = 0; i < order.Count; i++)
                    order[i].VisibleIndex = i;
                Redraw();
            }
            resizeColumn = dragColumn = null;
        }

        public void SaveLayoutToXml(string xmlFile)
        {
            using (Stream stream = File.Create(xmlFile))
                SaveLayoutToStream(stream);
        }

        public void SaveLayoutToStream(Stream stream)
        {
            // The XML uses this stub's own elements, so it is not the suite's layout format, and
            // neither one reads the other's files.
            new XDocument(new XElement("GridLayout", new XAttribute("GroupCount", GroupCount),
                Columns.Select(c => new XElement("Column", new XAttribute("Name", c.Name), new XAttribute("Visible", c.Visible),
                    new XAttribute("VisibleIndex", c.VisibleIndex), new XAttribute("Width", c.Width))),
                SortInfo.Select(s => new XElement("Sort", new XAttribute("Column", s.Column.Name), new XAttribute("Order", s.SortOrder))))).Save(stream);
        }

        public void RestoreLayoutFromStream(Stream stream)
        {
            XElement root = XDocument.Load(stream).Root;
            foreach (XElement x in root.Elements("Column"))
            {
                // A Column element that names no column in Columns leaves column null, and the
                // next line then throws a NullReferenceException.
                GridColumn column = Columns.Find(c => c.Name == (string)x.Attribute("Name"));
                column.Visible = (bool)x.Attribute("Visible");
                column.VisibleIndex = (int)x.Attribute("VisibleIndex");
                column.Width = (int)x.Attribute("Width");
            }
            SortInfo.Clear();
            foreach (XElement x in root.Elements("Sort"))
                SortInfo.Add(new GridColumnSortInfo(Columns.Find(c => c.Name == (string)x.Attribute("Column")), (ColumnSortOrder)Enum.Parse(typeof(ColumnSortOrder), (string)x.Attribute("Order"))));
            GroupCount = (int)root.Attribute("GroupCount");
            Reload();
        }
    }
}
