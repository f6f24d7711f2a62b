// Stands in for the suite's splash screens: a small wait window shown over the caller's form.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraWaitForm
{
    public class WaitForm : Form
    {
        public WaitForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = SystemColors.Window;
            ClientSize = new Size(380, 70);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        public virtual void SetCaption(string caption) { }
        public virtual void SetDescription(string description) { }
    }
}

namespace DevExpress.XtraSplashScreen
{
    using DevExpress.XtraWaitForm;

    public class SplashScreenManager : Component
    {
        readonly ContainerControl parentForm;
        readonly Type waitFormType;
        WaitForm waitForm;

        /// <summary>
        /// The two fade flags and parentType are ignored in this stub, while the suite's manager
        /// uses the flags to fade the wait form in and out.
        /// </summary>
        public SplashScreenManager(ContainerControl parentForm, Type waitFormType, bool useFadeIn, bool useFadeOut, Type parentType)
        {
            this.parentForm = parentForm;
            this.waitFormType = waitFormType;
        }

        public bool IsSplashFormVisible => waitForm != null && !waitForm.IsDisposed && waitForm.Visible;

        /// <summary>
        /// This stub shows the wait form on the calling thread, unlike the suite, which runs it on
        /// a thread of its own.
        /// </summary>
        public void ShowWaitForm()
        {
            CloseWaitForm();
            waitForm = (WaitForm)Activator.CreateInstance(waitFormType);
            Form owner = parentForm?.FindForm();
            if (owner == null)
            {
                waitForm.StartPosition = FormStartPosition.CenterScreen;
                waitForm.Show();
            }
            else
            {
                waitForm.Location = new Point(owner.Left + (owner.Width - waitForm.Width) / 2, owner.Top + (owner.Height - waitForm.Height) / 2);
                waitForm.Show(owner);
            }
            // The caller keeps the UI thread busy: paint now.
            waitForm.Refresh();
        }

        public void SetWaitFormDescription(string description)
        {
            if (waitForm == null) return;
            waitForm.SetDescription(description);
            waitForm.Refresh();
        }

        public void CloseWaitForm()
        {
            waitForm?.Close();
            waitForm?.Dispose();
            waitForm = null;
        }
    }
}
