// Stand-in for the control suite: the grid's repository items hold their designer properties.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Repository items here only keep what the designer sets, and the grid view never reads a
    /// column's ColumnEdit, so no in-place editor, date button, mask or check image takes effect as
    /// it would in the suite.
    /// </summary>
    public enum ButtonPredefines { Ellipsis, Combo }
    public enum CheckStyles { Standard, UserDefined }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; set; }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
        public void AddRange(EditorButton[] buttons) => base.AddRange(buttons);
    }
}

namespace DevExpress.XtraEditors.Repository
{
    using DevExpress.XtraEditors.Controls;

    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem { }
    public class RepositoryItemMemoEdit : RepositoryItem { }

    public class RepositoryItemDateEdit : RepositoryItem
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public RepositoryItemDateEdit CalendarTimeProperties => calendarTimeProperties ??= new RepositoryItemDateEdit();
        RepositoryItemDateEdit calendarTimeProperties;
        public MaskProperties Mask { get; } = new MaskProperties();
    }

    public class MaskProperties
    {
        public bool UseMaskAsDisplayFormat { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public string Caption { get; set; }
        public CheckStyles CheckStyle { get; set; }
        public CheckImageOptions ImageOptions { get; } = new CheckImageOptions();
    }

    public class CheckImageOptions
    {
        public int ImageIndexChecked { get; set; }
        public int ImageIndexUnchecked { get; set; }
        public object Images { get; set; }
    }

    public class RepositoryItemCollection : List<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) => base.AddRange(items);
    }
}
