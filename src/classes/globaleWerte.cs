/*
 * Shared program state held in lazily created singletons. Creating globaleWerte sets up the
 * connection and makes the documents and xml folders beside the program. globaleWerteTextEditor
 * carries the records and IDs handed to the editor. publicProperties reads the settings XML on its
 * first call.
 */
using DevExpress.Xpo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace K3.classes
{
    public class globaleWerte
    {
        static globaleWerte _instance;
        /// <summary>
        /// Field initialisers run before the constructor body, so XpoDefault.ConnectionString is
        /// set as soon as Instance() first creates this object, ahead of the folders.
        /// </summary>
        public dbConnect dbConnect = new dbConnect();
        public List<string> tempSavedFiles = new List<string>();
        public List<string> vergleichsListeDateitypen = new List<string> { ".pdf", ".docx", ".doc", ".rtf", ".xls", ".xlsx", ".tif", ".tiff", ".png", ".bmp", ".jpg", ".jpeg", ".dot", ".dotx", ".emf", ".wmf", ".pptx", ".ppt" };
        /// <summary>
        /// The assembly must carry an AssemblyProduct attribute; without one GetCustomAttribute
        /// returns null, and this initialiser throws inside Instance().
        /// </summary>
        public string Produktname = typeof(globaleWerte).Assembly.GetCustomAttribute<AssemblyProductAttribute>().Product;

        // The folders that the program writes documents and views into.
        globaleWerte()
        {
            // CreateDirectory does nothing when the folder already exists, so repeated starts
            // leave it as it is.
            Directory.CreateDirectory(Path.Combine(streamHelper.AssemblyDirectory, "documents"));
            Directory.CreateDirectory(Path.Combine(streamHelper.AssemblyDirectory, "xml"));
        }

        public static globaleWerte Instance() => _instance ??= new globaleWerte();
    }

    // The program's connection: every persistent object lives in one data file beside the program.
    public class dbConnect
    {
        public dbConnect()
        {
            XpoDefault.ConnectionString = Path.Combine(streamHelper.AssemblyDirectory, "K3Daten.db");
        }

        /// <summary>
        /// The parameterless UnitOfWork uses XpoDefault's data layer, so it picks up the connection
        /// string set in the constructor.
        /// </summary>
        public UnitOfWork GetNewUnitOfWork() => new UnitOfWork();
    }

    public class globaleWerteTextEditor
    {
        public enum FormCaller
        {
            FileManager
        }

        static globaleWerteTextEditor _instance;
        public object CashRecord;
        public bool ladeDokumentenID;
        public List<int> CashTermineIDListe = new List<int>();
        public int docIDZumLaden;
        public FormCaller formCaller;
        public Guid guidKurs;
        public bool interneKommunikationAbbruch;
        public object MainTimelineRecord;
        public bool nutzeCashRecord;
        public bool nutzeTarifRecord;
        public K3Daten.tblTarifeTeilnehmer TarifRecord;
        public List<int> teilnehmerIDListe = new List<int>();
        public K3Daten.tblTeilnehmer TeilnehmerRecord;

        public static globaleWerteTextEditor Instance() => _instance ??= new globaleWerteTextEditor();
    }

    public static class TranslationStrings
    {
        public static string TLS_MessageBoxTitleQ = "Frage";
    }

    public static class Localization
    {
        // German is the only language shipped, and the texts are German already.
        public static void LocalizeNow(this Control control) { }
    }

    public static class Helpers
    {
        /// <summary>
        /// "PDF; .docx,," splits into "PDF", " .docx", "" and "". Empty parts are dropped and the
        /// rest are trimmed and lower-cased, giving ["pdf", ".docx"]. A null text throws.
        /// </summary>
        public static List<string> convertToList(string text)
        {
            List<string> list = new List<string>();
            foreach (string s in text.Split(';', ','))
                if (s.Trim().Length > 0) list.Add(s.Trim().ToLower());
            return list;
        }
    }

    // The user's settings, read from K3Settings.xml beside the program.
    public class publicProperties
    {
        static publicProperties _instance;
        public PropertiesClass PropertiesClass;

        /// <summary>
        /// K3Settings.xml is read only on the first call. If the file is missing or malformed, the
        /// exception comes after _instance is set, so later calls return an instance whose
        /// PropertiesClass is null.
        /// </summary>
        public static publicProperties Instance()
        {
            if (_instance == null)
            {
                _instance = new publicProperties();
                using (FileStream fs = File.OpenRead(Path.Combine(streamHelper.AssemblyDirectory, "K3Settings.xml")))
                    _instance.PropertiesClass = (PropertiesClass)new XmlSerializer(typeof(PropertiesClass)).Deserialize(fs);
            }
            return _instance;
        }
    }

    public class PropertiesClass
    {
        public string DateitypenListe;
    }
}
