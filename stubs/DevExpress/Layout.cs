// Stand-in for the control suite's layout control: groups with a header (text and header buttons) over their items.
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors.ButtonPanel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraLayout
{
    /// <summary>
    /// Turns the Root group into nested panels once, in EndInit, stacking items top to bottom with
    /// the last one filling the rest; Location, Size, TextSize, TextLocation and
    /// HeaderButtonsLocation are never read, so the suite's item placement, side captions and
    /// header button positions are not reproduced.
    /// </summary>
    public class LayoutControl : Control, ISupportInitialize
    {
        public LayoutControlGroup Root { get; set; }
        public void BeginInit() { }

        // Lays out the Root group once the designer has filled it.
        public void EndInit()
        {
            if (Root == null) return;
            Control view = Root.CreateView(this);
            view.Dock = DockStyle.Fill;
            Controls.Add(view);
        }
    }

    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public string CustomizationFormText { get; set; }
        public bool TextVisible { get; set; } = true;
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size TextSize { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
        internal abstract Control CreateView(LayoutControl layout);
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
        public Locations TextLocation { get; set; }

        internal override Control CreateView(LayoutControl layout)
        {
            Panel panel = new Panel();
            Control.Dock = DockStyle.Fill;
            panel.Controls.Add(Control);
            if (TextVisible)
                panel.Controls.Add(new Label { Text = Text, Dock = DockStyle.Top, AutoSize = true });
            return panel;
        }
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();
        public ButtonList CustomHeaderButtons { get; } = new ButtonList();
        public GroupElementLocation HeaderButtonsLocation { get; set; }
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; } = true;
        public event BaseButtonEventHandler CustomButtonClick;

        internal override Control CreateView(LayoutControl layout)
        {
            Panel panel = new Panel { Padding = GroupBordersVisible ? new Padding(4) : Padding.Empty };
            foreach (BaseLayoutItem item in Items.AsEnumerable().Reverse())
            {
                Control view = item.CreateView(layout);
                view.Dock = item == Items.Last() ? DockStyle.Fill : DockStyle.Top;
                panel.Controls.Add(view);
            }
            if (!GroupBordersVisible) return panel;

            FlowLayoutPanel header = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, BackColor = SystemColors.ControlDark };
            header.Controls.Add(new Label { Text = Text, AutoSize = true, Anchor = AnchorStyles.Left });
            ToolTip toolTip = new ToolTip();
            foreach (BaseButton button in CustomHeaderButtons.OfType<BaseButton>())
            {
                Button b = new Button { Text = button.Properties.Caption, AutoSize = true, Visible = button.Properties.Visible };
                toolTip.SetToolTip(b, button.Properties.SuperTip?.Items.FirstOrDefault()?.Text);
                button.Control = b;
                button.Layout = layout;
                button.Properties.Changed += (s, e) => b.Visible = button.Properties.Visible;
                b.Click += (s, e) => CustomButtonClick?.Invoke(this, new BaseButtonEventArgs(button));
                header.Controls.Add(b);
            }
            panel.Controls.Add(header);
            return panel;
        }

        public class ButtonList : List<IBaseButton>
        {
            public void AddRange(IBaseButton[] buttons) => base.AddRange(buttons);
        }
    }
}
