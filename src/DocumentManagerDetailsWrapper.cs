using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using System.Windows.Forms;

namespace K3FileManager
{
    // The right-hand pane: every opened document is a tab of tabbedView1.
    public class DocumentManagerDetailsWrapper : UserControl
    {
        public TabbedView tabbedView1 = new TabbedView();
        DocumentManager documentManager1 = new DocumentManager();

        public DocumentManagerDetailsWrapper()
        {
            documentManager1.ContainerControl = this;
            documentManager1.View = tabbedView1;
        }
    }
}
