/*
 * Shows one stored picture zoomed to fit the control and prints it centred on a single page. The
 * decoded picture is copied into a Bitmap that this control owns and disposes of together with
 * itself. The PictureBox and the print handler both draw that copy.
 */
using K3Daten;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace K3Datei
{
    public class ucPictureEdit : UserControl
    {
        readonly Image image;
        readonly string name;

        public ucPictureEdit(centralGeneratedDocuments doc)
        {
            name = doc.DocName;
            // A copy, so that the picture does not depend on the stream staying open.
            using (MemoryStream ms = doc.GetMemoryStream())
            using (Image loaded = Image.FromStream(ms))
                image = new Bitmap(loaded);
            Controls.Add(new PictureBox { Image = image, SizeMode = PictureBoxSizeMode.Zoom, Dock = DockStyle.Fill });
        }

        // The picture as large as fits on one page, its proportions kept.
        public void PrintNow()
        {
            using (PrintDocument document = new PrintDocument { DocumentName = name })
            {
                document.PrintPage += (s, e) =>
                {
                    Rectangle area = e.MarginBounds;
                    // For example, a 600×400 picture inside 800×1000 margin bounds gets scale
                    // min(1.333, 2.5) = 1.333. It is drawn at 800×533, with a left offset of 0 and
                    // a top offset of (1000−533)/2 = 233.
                    double scale = Math.Min((double)area.Width / image.Width, (double)area.Height / image.Height);
                    int width = (int)(image.Width * scale), height = (int)(image.Height * scale);
                    e.Graphics.DrawImage(image, area.Left + (area.Width - width) / 2, area.Top + (area.Height - height) / 2, width, height);
                };
                document.Print();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) image.Dispose();
            base.Dispose(disposing);
        }
    }
}
