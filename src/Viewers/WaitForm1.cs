/*
 * A wait form with a bold caption and a one-line description below it. SetCaption and
 * SetDescription replace the two label texts, and a description too wide for its 356-pixel label
 * ends in an ellipsis.
 */
using System.Drawing;
using System.Windows.Forms;

namespace K3Datei
{
    public class WaitForm1 : DevExpress.XtraWaitForm.WaitForm
    {
        readonly Label caption = new Label { Text = "Bitte warten", Font = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Bold), Location = new Point(12, 10), AutoSize = true };
        readonly Label description = new Label { Text = "Wird geladen …", Location = new Point(12, 38), Size = new Size(356, 22), AutoEllipsis = true };

        public WaitForm1()
        {
            Controls.Add(caption);
            Controls.Add(description);
        }

        public override void SetCaption(string text) => caption.Text = text;
        public override void SetDescription(string text) => description.Text = text;
    }
}
