/*
 * A small text window: loadForm puts a text into a multiline box, and enableForm turns editing on
 * or off by inverting the box's ReadOnly flag.
 */
using System.Drawing;
using System.Windows.Forms;

namespace K3.helperForms
{
    // Shows a short text such as an SMS; read-only unless enableForm is true.
    public class frmMemoTextEdit : Form
    {
        /// <summary>
        /// Setting the Window colour keeps a read-only box white instead of the grey that ReadOnly
        /// gives it.
        /// </summary>
        readonly TextBox text = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, BackColor = SystemColors.Window };

        public frmMemoTextEdit()
        {
            Text = "Text";
            ClientSize = new Size(420, 260);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(text);
        }

        public bool enableForm
        {
            get => !text.ReadOnly;
            set => text.ReadOnly = !value;
        }

        public void loadForm(string value)
        {
            text.Text = value;
            // Puts the caret at the start with nothing selected, so the text does not open
            // highlighted.
            text.Select(0, 0);
        }
    }
}
