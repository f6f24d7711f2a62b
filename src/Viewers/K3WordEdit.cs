/*
 * A single e-mail window that is reused while it stays open and made again once it is closed. It
 * loads a stored document into a RichTextBox and titles itself with the current participant and
 * the document name.
 */
using K3.classes;
using K3Daten;
using K3Datei;
using System.Drawing;
using System.Windows.Forms;

namespace K3.Word
{
    // The e-mail editor: one window, showing the stored e-mail text of a customer's document.
    public class K3WordEdit : Form
    {
        static K3WordEdit _instance;
        readonly RichTextBox editor = new RichTextBox { Dock = DockStyle.Fill };

        public K3WordEdit()
        {
            ClientSize = new Size(800, 700);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(editor);
        }

        public static K3WordEdit Instance()
        {
            // Closing a modeless form disposes it, so a closed window is replaced rather than
            // shown again.
            if (_instance == null || _instance.IsDisposed)
                _instance = new K3WordEdit();
            return _instance;
        }

        public void loadFormForAdressbookMitDokument(int documentID)
        {
            centralGeneratedDocuments doc = dbLookUp.getCentralGeneratedDocsByID(documentID);
            ucRichEditControl.LoadInto(editor, doc);
            // TeilnehmerRecord may be null, which leaves the name part of the title empty.
            Text = $"E-Mail an {globaleWerteTextEditor.Instance().TeilnehmerRecord?.DisplayName} - {doc.DocName}";
            Show();
            Activate();
        }
    }
}
