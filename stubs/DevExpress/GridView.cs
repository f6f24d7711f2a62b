// Stands in for the control suite's grid view: rows read by reflection, one grouping level, check-box selection, XML layouts.
using System;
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
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }

    public class GridOptionsFind { public bool AlwaysVisible { get; set; } }
    public class GridOptionsSelection { public bool MultiSelect { get; set; } public GridMultiSelectMode MultiSelectMode { get; set; } }
    public class GridOptionsView { public bool RowAutoHeight { get; set; } public bool ShowAutoFilterRow { get; set; } }

    // Row handles: data rows 0..n-1 in displayed order, group rows -1, -2, ... in displayed order.
    public class GridView : BaseView
    {
        const int Invalid = GridControl.InvalidRowHandle;
        static readonly Brush GroupBack = new SolidBrush(Color.FromArgb(238, 238, 238)), SelectedBack = new SolidBrush(Color.FromArgb(204, 228, 247));
        static readonly Pen LinePen = new Pen(Color.FromArgb(222, 222, 222)), DropPen = new Pen(SystemColors.Highlight, 2), CheckPen = new Pen(Color.Black, 2);

        class Group { public string Key; public int First, Count; public bool Expanded; }

        List<object> source = new List<object>(), rows = new List<object>();
        readonly List<Group> groups = new List<Group>();
        readonly List<int> layout = new List<int>();
        readonly HashSet<object> selected = new HashSet<object>();
        GridColumn groupColumn, resizeColumn, dragColumn;
        int groupCount, focused = Invalid, anchor = Invalid, dragStartX, dragX, resizeStartWidth;
        bool initializing, lastDownOnRow = true;

        public GridView() { Columns = new GridColumnCollection(this); }

        public GridColumnCollection Columns { get; }
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
        public Rectangle CustomizationFormBounds { get; set; }
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
        public event RowAllowEventHandler GroupRowCollapsing;
        public event EventHandler EndGrouping;
        public event MouseEventHandler MouseMove;
        public event EventHandler DoubleClick;

        public int GroupCount
        {
            get => groupCount;
            set
            {
                groupCount = Math.Max(0, value);
                if (!initializing) Regroup(false);
            }
        }

        public override void BeginInit() => initializing = true;

        public override void EndInit()
        {
            initializing = false;
            Regroup(false);
        }

        internal override void Attach(GridControl gc)
        {
            if (gc == GridControl) return;
            base.Attach(gc);
            gc.Paint += (s, e) => Draw(e.Graphics);
            gc.Resize += (s, e) => LayoutChanged();
            gc.FontChanged += (s, e) => LayoutChanged();
            gc.MouseDown += (s, e) => OnMouseDown(e);
            gc.MouseMove += (s, e) => OnMouseMove(e);
            gc.MouseUp += (s, e) => OnMouseUp(e);
            gc.MouseWheel += (s, e) => Scroll(gc.VScroll.Value - Math.Sign(e.Delta) * 3);
            gc.DoubleClick += (s, e) => { if (lastDownOnRow) DoubleClick?.Invoke(this, EventArgs.Empty); };
            gc.KeyDown += (s, e) => OnKeyDown(e);
        }

        // ---- rows, focus and selection ----

        bool IsData(int h) => h >= 0 && h < rows.Count;
        bool IsGroup(int h) => h < 0 && h != Invalid && -h - 1 < groups.Count;
        Group GroupOf(int h) => IsGroup(h) ? groups[-h - 1] : groups.FirstOrDefault(g => h >= g.First && h < g.First + g.Count);

        public object GetRow(int rowHandle) => IsData(rowHandle) ? rows[rowHandle] : IsGroup(rowHandle) ? rows[groups[-rowHandle - 1].First] : null;

        public bool GetRowExpanded(int rowHandle) => IsGroup(rowHandle) && groups[-rowHandle - 1].Expanded;

        // Focusing a data row of a collapsed group expands the group; an invalid handle is ignored.
        public int FocusedRowHandle
        {
            get => focused;
            set
            {
                if (!IsData(value) && !IsGroup(value)) return;
                Group g = IsData(value) ? GroupOf(value) : null;
                if (g != null && !g.Expanded)
                {
                    g.Expanded = true;
                    LayoutChanged();
                }
                focused = value;
                int line = layout.IndexOf(value), top = Top;
                if (line >= 0)
                    Scroll(line < top ? line : line >= top + PageLines ? line - PageLines + 1 : top);
                Redraw();
            }
        }

        public void ExpandAllGroups()
        {
            groups.ForEach(g => g.Expanded = true);
            LayoutChanged();
        }

        public int[] GetSelectedRows() => Enumerable.Range(0, rows.Count).Where(i => selected.Contains(rows[i])).ToArray();

        public void SelectRow(int rowHandle)
        {
            if (!IsData(rowHandle)) return;
            if (!OptionsSelection.MultiSelect) selected.Clear();
            selected.Add(rows[rowHandle]);
            Redraw();
        }

        public void ClearSelection()
        {
            selected.Clear();
            Redraw();
        }

        // reset (new data source): selection cleared and the first row focused; otherwise both follow their objects.
        internal override void Reload(bool reset)
        {
            source = GridControl?.ReadSource() ?? new List<object>();
            if (reset)
                selected.Clear();
            else
                selected.IntersectWith(source);
            Regroup(reset);
        }

        // Groups by the first sort column's text (stable, empty first); groups start collapsed until EndGrouping's handlers expand them.
        void Regroup(bool reset)
        {
            object focusRow = !reset && IsData(focused) ? rows[focused] : null;
            string focusKey = !reset && IsGroup(focused) ? groups[-focused - 1].Key : null;
            groupColumn = groupCount > 0 && SortInfo.Count > 0 ? SortInfo[0].Column : null;
            rows = groupColumn == null ? new List<object>(source)
                : SortInfo[0].SortOrder == ColumnSortOrder.Descending ? source.OrderByDescending(o => CellText(o, groupColumn), StringComparer.CurrentCulture).ToList()
                : source.OrderBy(o => CellText(o, groupColumn), StringComparer.CurrentCulture).ToList();
            groups.Clear();
            for (int i = 0; groupColumn != null && i < rows.Count; i++)
            {
                string key = CellText(rows[i], groupColumn);
                if (groups.Count == 0 || groups[groups.Count - 1].Key != key)
                    groups.Add(new Group { Key = key, First = i });
                groups[groups.Count - 1].Count++;
            }
            BuildLayout();
            focused = layout.Count > 0 ? layout[0] : Invalid;
            anchor = Invalid;
            if (groupColumn != null)
                EndGrouping?.Invoke(this, EventArgs.Empty);
            int row = focusRow == null ? -1 : rows.FindIndex(o => ReferenceEquals(o, focusRow));
            int group = focusKey == null ? -1 : groups.FindIndex(g => g.Key == focusKey);
            Group rowGroup = row >= 0 ? GroupOf(row) : null;
            if (rowGroup != null && !rowGroup.Expanded)
            {
                group = groups.IndexOf(rowGroup);
                row = -1;
            }
            focused = row >= 0 ? row : group >= 0 ? -group - 1 : focused;
            LayoutChanged();
        }

        void BuildLayout()
        {
            layout.Clear();
            if (groupColumn == null)
                layout.AddRange(Enumerable.Range(0, rows.Count));
            for (int i = 0; i < groups.Count; i++)
            {
                layout.Add(-i - 1);
                if (groups[i].Expanded)
                    layout.AddRange(Enumerable.Range(groups[i].First, groups[i].Count));
            }
        }

        void ToggleGroup(int h)
        {
            Group g = groups[-h - 1];
            var e = new RowAllowEventArgs(h, true);
            if (g.Expanded)
                GroupRowCollapsing?.Invoke(this, e);
            if (!e.Allow) return;
            g.Expanded = !g.Expanded;
            LayoutChanged();
        }

        // ---- values ----

        // Reads a (dotted) property through the links; a null link or a failing getter gives null.
        static object ReadField(object obj, string field)
        {
            try
            {
                foreach (string part in (field ?? string.Empty).Split('.'))
                    obj = obj == null ? null : TypeDescriptor.GetProperties(obj)[part]?.GetValue(obj);
                return obj;
            }
            catch (Exception)
            {
                return null;
            }
        }

        static string Text(object value) => value == null ? string.Empty : value is DateTime d ? d.ToShortDateString() : value.ToString();

        static string CellText(object row, GridColumn column) => Text(ReadField(row, column?.FieldName));

        // ---- geometry ----

        int RowHeight => Math.Max(20, (GridControl?.Font ?? Control.DefaultFont).Height + 6);
        int HeaderHeight => RowHeight + 2;
        int CheckWidth => OptionsSelection.MultiSelect && OptionsSelection.MultiSelectMode == GridMultiSelectMode.CheckBoxRowSelect ? 22 : 0;
        int DataLeft => CheckWidth + (groupColumn != null ? 16 : 0);
        int Top => GridControl != null && GridControl.VScroll.Visible ? GridControl.VScroll.Value : 0;
        int XOffset => GridControl != null && GridControl.HScroll.Visible ? GridControl.HScroll.Value : 0;
        int PageLines => Math.Max(1, (DataArea.Height - HeaderHeight) / RowHeight);

        Rectangle DataArea => GridControl == null ? Rectangle.Empty : new Rectangle(0, 0,
            GridControl.ClientSize.Width - (GridControl.VScroll.Visible ? GridControl.VScroll.Width : 0),
            GridControl.ClientSize.Height - (GridControl.HScroll.Visible ? GridControl.HScroll.Height : 0));

        Rectangle LineBounds(int line) => new Rectangle(0, HeaderHeight + (line - Top) * RowHeight, DataArea.Width, RowHeight);

        static Rectangle ButtonBounds(Rectangle row) => new Rectangle(row.X + 3, row.Y + (row.Height - 16) / 2, 16, 16);

        List<GridColumn> VisibleColumns => Columns.Where(c => c.Visible && c.VisibleIndex >= 0 && c != groupColumn).OrderBy(c => c.VisibleIndex).ToList();

        // Header cells of the visible columns in client coordinates.
        List<KeyValuePair<GridColumn, Rectangle>> HeaderCells()
        {
            var cells = new List<KeyValuePair<GridColumn, Rectangle>>();
            int x = DataLeft - XOffset;
            foreach (GridColumn c in VisibleColumns)
            {
                cells.Add(new KeyValuePair<GridColumn, Rectangle>(c, new Rectangle(x, 0, c.Width, HeaderHeight)));
                x += c.Width;
            }
            return cells;
        }

        int LineAt(int y)
        {
            int line = y < HeaderHeight ? -1 : Top + (y - HeaderHeight) / RowHeight;
            return line < layout.Count ? line : -1;
        }

        // Index of the header cell under x (the first or last one when outside).
        int ColumnAt(int x)
        {
            var cells = HeaderCells();
            int i = cells.FindIndex(c => x >= c.Value.Left && x < c.Value.Right);
            return i >= 0 || cells.Count == 0 ? i : x < cells[0].Value.Left ? 0 : cells.Count - 1;
        }

        GridColumn ResizeEdgeAt(Point p) => p.Y < HeaderHeight ? HeaderCells().LastOrDefault(c => Math.Abs(p.X - c.Value.Right) <= 4).Key : null;

        internal void LayoutChanged()
        {
            GridControl gc = GridControl;
            if (gc == null) return;
            BuildLayout();
            int w = gc.ClientSize.Width, h = gc.ClientSize.Height, sw = SystemInformation.VerticalScrollBarWidth, sh = SystemInformation.HorizontalScrollBarHeight;
            int contentWidth = DataLeft + VisibleColumns.Sum(c => c.Width), contentHeight = HeaderHeight + layout.Count * RowHeight;
            bool needV = contentHeight > h, needH = contentWidth > w - (needV ? sw : 0);
            needV |= needH && contentHeight > h - sh;
            SetBar(gc.HScroll, needH, new Rectangle(0, h - sh, w - (needV ? sw : 0), sh), contentWidth, w - (needV ? sw : 0), 20);
            SetBar(gc.VScroll, needV, new Rectangle(w - sw, 0, sw, h - (needH ? sh : 0)), layout.Count, Math.Max(1, (h - HeaderHeight - (needH ? sh : 0)) / RowHeight), 1);
            Redraw();
        }

        static void SetBar(ScrollBar bar, bool show, Rectangle bounds, int total, int page, int step)
        {
            bar.Visible = show;
            if (!show || page <= 0)
            {
                bar.Value = 0;
                return;
            }
            bar.Bounds = bounds;
            bar.Maximum = Math.Max(0, total - 1);
            bar.LargeChange = page;
            bar.SmallChange = step;
            bar.Value = Math.Min(bar.Value, Math.Max(0, total - page));
        }

        void Scroll(int top)
        {
            ScrollBar bar = GridControl?.VScroll;
            if (bar != null && bar.Visible)
                bar.Value = Math.Max(0, Math.Min(bar.Maximum - bar.LargeChange + 1, top));
        }

        void Redraw() => GridControl?.Invalidate();

        // ---- painting ----

        void Draw(Graphics g)
        {
            Rectangle area = DataArea;
            Font font = GridControl.Font;
            g.Clear(GridControl.BackColor);
            g.SetClip(area);
            using (var cache = new GraphicsCache(g))
            using (var format = new StringFormat(StringFormatFlags.NoWrap) { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
            {
                var cells = HeaderCells();
                DrawHeader(g, new Rectangle(-XOffset, 0, DataLeft, HeaderHeight), string.Empty, font, format);
                foreach (var cell in cells)
                    DrawHeader(g, cell.Value, cell.Key.Caption, font, format);
                if (dragColumn != null && Math.Abs(dragX - dragStartX) > 3 && cells.Count > 0)
                    g.DrawRectangle(DropPen, Rectangle.Inflate(cells[ColumnAt(dragX)].Value, -1, -1));
                for (int line = Top; line < layout.Count && LineBounds(line).Y < area.Bottom; line++)
                {
                    if (layout[line] < 0)
                        DrawGroupRow(cache, layout[line], LineBounds(line), font, format);
                    else
                        DrawDataRow(g, layout[line], LineBounds(line), cells, font, format);
                }
            }
        }

        static void DrawHeader(Graphics g, Rectangle r, string text, Font font, StringFormat format)
        {
            if (r.Width <= 0) return;
            g.FillRectangle(SystemBrushes.Control, r);
            g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
            g.DrawString(text ?? string.Empty, font, SystemBrushes.ControlText, new Rectangle(r.X + 4, r.Y, r.Width - 6, r.Height), format);
        }

        // Handlers of CustomDrawGroupRow may paint the row themselves and set Handled; else a +/- box and "Caption: value".
        void DrawGroupRow(GraphicsCache cache, int h, Rectangle bounds, Font font, StringFormat format)
        {
            var info = new GridGroupRowInfo { Column = groupColumn, DataBounds = bounds, ButtonBounds = ButtonBounds(bounds) };
            var e = new RowObjectCustomDrawEventArgs { RowHandle = h, Bounds = bounds, Cache = cache, Appearance = new AppearanceObject { Font = font }, Info = info };
            CustomDrawGroupRow?.Invoke(this, e);
            if (e.Handled) return;
            Graphics g = cache.Graphics;
            g.FillRectangle(h == focused ? SystemBrushes.Highlight : GroupBack, bounds);
            Rectangle box = new Rectangle(info.ButtonBounds.X + 3, info.ButtonBounds.Y + 3, 9, 9);
            g.FillRectangle(Brushes.White, box);
            g.DrawRectangle(Pens.Gray, box);
            g.DrawLine(Pens.Black, box.X + 2, box.Y + 4, box.Right - 2, box.Y + 4);
            if (!GetRowExpanded(h))
                g.DrawLine(Pens.Black, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
            Rectangle text = new Rectangle(box.Right + 8, bounds.Y, bounds.Right - box.Right - 8, bounds.Height);
            g.DrawString(groupColumn?.Caption + ": " + groups[-h - 1].Key, font, h == focused ? SystemBrushes.HighlightText : SystemBrushes.ControlText, text, format);
        }

        void DrawDataRow(Graphics g, int h, Rectangle bounds, List<KeyValuePair<GridColumn, Rectangle>> cells, Font font, StringFormat format)
        {
            bool sel = selected.Contains(rows[h]);
            g.FillRectangle(h == focused ? SystemBrushes.Highlight : sel ? SelectedBack : SystemBrushes.Window, bounds);
            if (CheckWidth > 0)
                DrawCheck(g, new Rectangle(-XOffset, bounds.Y, CheckWidth, bounds.Height), sel);
            foreach (var cell in cells)
            {
                Rectangle r = new Rectangle(cell.Value.X, bounds.Y, cell.Value.Width, bounds.Height);
                object value = ReadField(rows[h], cell.Key.FieldName);
                if (value is bool b)
                    DrawCheck(g, r, b);
                else
                    g.DrawString(Text(value), font, h == focused ? SystemBrushes.HighlightText : SystemBrushes.WindowText, new Rectangle(r.X + 3, r.Y, r.Width - 5, r.Height), format);
                g.DrawLine(LinePen, r.Right - 1, r.Y, r.Right - 1, r.Bottom - 1);
            }
            g.DrawLine(LinePen, bounds.X, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
        }

        static void DrawCheck(Graphics g, Rectangle cell, bool on)
        {
            Rectangle box = new Rectangle(cell.X + (cell.Width - 13) / 2, cell.Y + (cell.Height - 13) / 2, 12, 12);
            g.FillRectangle(Brushes.White, box);
            g.DrawRectangle(Pens.DimGray, box);
            if (on)
                g.DrawLines(CheckPen, new[] { new Point(box.X + 2, box.Y + 6), new Point(box.X + 5, box.Y + 9), new Point(box.X + 10, box.Y + 3) });
        }

        // ---- input ----

        void OnMouseDown(MouseEventArgs e)
        {
            GridControl.Focus();
            lastDownOnRow = false;
            if (e.Y < HeaderHeight)
            {
                resizeColumn = e.Button == MouseButtons.Left ? ResizeEdgeAt(e.Location) : null;
                int target = e.Button == MouseButtons.Left && resizeColumn == null ? HeaderCells().FindIndex(c => c.Value.Contains(e.Location)) : -1;
                dragColumn = target >= 0 ? VisibleColumns[target] : null;
                dragStartX = dragX = e.X;
                resizeStartWidth = resizeColumn?.Width ?? 0;
                return;
            }
            int line = LineAt(e.Y);
            if (line < 0) return;
            int h = layout[line];
            bool onButton = h < 0 && Rectangle.Inflate(ButtonBounds(LineBounds(line)), 2, 2).Contains(e.Location), onCheck = h >= 0 && e.X + XOffset < CheckWidth;
            lastDownOnRow = !onButton && !onCheck;
            if (onButton && e.Button == MouseButtons.Left)
                ToggleGroup(h);
            if (h >= 0 && (e.Button == MouseButtons.Left || !selected.Contains(rows[h])))
                ClickSelect(h, onCheck || (Control.ModifierKeys & Keys.Control) != 0, (Control.ModifierKeys & Keys.Shift) != 0);
            FocusedRowHandle = h;
        }

        // A plain click selects only the row, toggle adds or removes it, range selects from the last clicked row.
        void ClickSelect(int h, bool toggle, bool range)
        {
            range &= OptionsSelection.MultiSelect && IsData(anchor);
            if (toggle && OptionsSelection.MultiSelect)
            {
                if (!selected.Remove(rows[h])) selected.Add(rows[h]);
            }
            else
            {
                selected.Clear();
                for (int i = range ? Math.Min(anchor, h) : h; i <= (range ? Math.Max(anchor, h) : h); i++)
                    selected.Add(rows[i]);
            }
            if (!range) anchor = h;
        }

        void OnMouseMove(MouseEventArgs e)
        {
            if (resizeColumn != null)
                resizeColumn.Width = Math.Max(20, resizeStartWidth + e.X - dragStartX);
            else if (dragColumn != null)
            {
                dragX = e.X;
                Redraw();
            }
            else
                GridControl.Cursor = ResizeEdgeAt(e.Location) != null ? Cursors.VSplit : Cursors.Default;
            MouseMove?.Invoke(this, e);
        }

        // Dropping a header on another one puts the column at that position.
        void OnMouseUp(MouseEventArgs e)
        {
            if (dragColumn != null && Math.Abs(e.X - dragStartX) > 3)
            {
                List<GridColumn> order = VisibleColumns;
                int target = ColumnAt(e.X);
                order.Remove(dragColumn);
                order.Insert(Math.Min(target, order.Count), dragColumn);
                for (int i = 0; i < order.Count; i++)
                    order[i].VisibleIndex = i;
            }
            resizeColumn = dragColumn = null;
            Redraw();
        }

        void OnKeyDown(KeyEventArgs e)
        {
            int line = layout.IndexOf(focused);
            if (e.KeyCode == Keys.Down && line + 1 < layout.Count)
                FocusedRowHandle = layout[line + 1];
            else if (e.KeyCode == Keys.Up && line > 0)
                FocusedRowHandle = layout[line - 1];
            else if (e.KeyCode == Keys.Space && IsData(focused))
                ClickSelect(focused, true, false);
            Redraw();
        }

        // ---- layout persistence ----

        public void SaveLayoutToXml(string xmlFile)
        {
            using (FileStream stream = File.Create(xmlFile))
                SaveLayoutToStream(stream);
        }

        public void SaveLayoutToStream(Stream stream)
        {
            new XDocument(new XElement("GridLayout", new XAttribute("GroupCount", groupCount),
                Columns.Select(c => new XElement("Column", new XAttribute("Name", c.Name ?? string.Empty), new XAttribute("Visible", c.Visible),
                    new XAttribute("VisibleIndex", c.VisibleIndex), new XAttribute("Width", c.Width))),
                SortInfo.Where(s => s.Column != null).Select(s => new XElement("Sort", new XAttribute("Column", s.Column.Name ?? string.Empty), new XAttribute("Order", s.SortOrder))))).Save(stream);
        }

        // Columns and sort entries are matched by Name; columns missing from the layout keep their settings.
        public void RestoreLayoutFromStream(Stream stream)
        {
            XElement root = XDocument.Load(stream).Root;
            foreach (XElement x in root.Elements("Column"))
            {
                GridColumn c = Columns.FirstOrDefault(k => k.Name == (string)x.Attribute("Name"));
                if (c == null) continue;
                c.Visible = (bool)x.Attribute("Visible");
                c.VisibleIndex = (int)x.Attribute("VisibleIndex");
                c.Width = (int)x.Attribute("Width");
            }
            SortInfo.Clear();
            foreach (XElement x in root.Elements("Sort"))
            {
                GridColumn c = Columns.FirstOrDefault(k => k.Name == (string)x.Attribute("Column"));
                if (c != null)
                    SortInfo.Add(new GridColumnSortInfo(c, (ColumnSortOrder)Enum.Parse(typeof(ColumnSortOrder), (string)x.Attribute("Order"))));
            }
            groupCount = (int?)root.Attribute("GroupCount") ?? 0;
            Regroup(false);
        }
    }
}
