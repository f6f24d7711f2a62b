// Stand-in for the control suite's editors: user control, message box, file dialogs, split container and header buttons.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl { }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text) => MessageBox.Show(text);
        public static DialogResult Show(IWin32Window owner, string text) => MessageBox.Show(owner, text);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(owner, text, caption, buttons);
    }

    public class XtraOpenFileDialog : IDisposable
    {
        readonly OpenFileDialog dialog = new OpenFileDialog();
        public bool Multiselect { get => dialog.Multiselect; set => dialog.Multiselect = value; }
        public string Filter { get => dialog.Filter; set => dialog.Filter = value; }
        public string[] FileNames => dialog.FileNames;
        public DialogResult ShowDialog() => dialog.ShowDialog();
        public void Dispose() => dialog.Dispose();
    }

    public class XtraFolderBrowserDialog : IDisposable
    {
        readonly FolderBrowserDialog dialog = new FolderBrowserDialog();
        public string SelectedPath => dialog.SelectedPath;
        public DialogResult ShowDialog() => dialog.ShowDialog();
        public void Dispose() => dialog.Dispose();
    }

    public class SplitGroupPanel : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SplitContainerControl : Control, ISupportInitialize
    {
        public SplitContainerControl()
        {
            Panel1.Dock = DockStyle.Left;
            Panel2.Dock = DockStyle.Fill;
            Controls.Add(Panel2);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(Panel1);
        }

        public SplitGroupPanel Panel1 { get; } = new SplitGroupPanel();
        public SplitGroupPanel Panel2 { get; } = new SplitGroupPanel();
        public int SplitterPosition { get => Panel1.Width; set => Panel1.Width = value; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraEditors.ButtonPanel
{
    public interface IBaseButton
    {
        BaseButtonProperties Properties { get; }
    }

    public class BaseButtonProperties
    {
        bool visible = true;
        public string Caption { get; set; }
        public object Tag { get; set; }
        public Utils.SuperToolTip SuperTip { get; set; }
        public bool Visible { get => visible; set { visible = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public event EventHandler Changed;
    }

    public class BaseButton : IBaseButton
    {
        public BaseButtonProperties Properties { get; } = new BaseButtonProperties();
        internal Control Control, Layout;

        // The button's bounds within the layout control that shows it.
        public Rectangle Bounds => Layout.RectangleToClient(Control.Parent.RectangleToScreen(Control.Bounds));
    }
}

namespace DevExpress.XtraEditors.ButtonsPanelControl
{
    using DevExpress.XtraBars.Docking2010;
    using DevExpress.XtraEditors.ButtonPanel;

    public class ButtonImageOptions
    {
        public Image Image { get; set; }
        public Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }

    public class GroupBoxButton : BaseButton
    {
        /// <summary>
        /// In this stub, only caption, tag, visibility and super tip are kept. The image options,
        /// style, tool tip, width, enabled and checked state, useCaption, useImage and group index
        /// are ignored, while the suite's button applies them.
        /// </summary>
        public GroupBoxButton(string caption, bool useCaption, ButtonImageOptions imageOptions, ButtonStyle style, string toolTip, int width, bool enabled,
            Utils.SuperToolTip superTip, bool useImage, bool isChecked, bool visible, object tag, int groupIndex)
        {
            Properties.Caption = caption;
            Properties.Tag = tag;
            Properties.Visible = visible;
            Properties.SuperTip = superTip;
        }
    }
}
