/*
 * Opens one window whose whole client area is the control returned by FileManager.Instance(), run
 * on an STA thread as Windows Forms requires.
 */
using System;
using System.Windows.Forms;

namespace K3FileManager
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Form form = new Form { Text = "Dokumente", Size = new System.Drawing.Size(1200, 700) };
            FileManager fileManager = FileManager.Instance();
            fileManager.Dock = DockStyle.Fill;
            form.Controls.Add(fileManager);
            Application.Run(form);
        }
    }
}
