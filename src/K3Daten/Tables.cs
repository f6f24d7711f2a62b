/*
 * XPO persistent classes for stored documents, their resolved and storage records, participants
 * and participant tariffs, each built either on XpoDefault.Session or on a session passed in.
 * centralGeneratedDocuments is the one with behaviour: its doc bytes hold a file in the stored
 * form that streamHelper writes, a serialised MemoryStream that is then gzip-compressed.
 * GetMemoryStream undoes that form, and GetFilePath writes the result to disk.
 */
using DevExpress.Xpo;
using K3.classes;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace K3Daten
{
    public class centralGeneratedDocuments : XPLiteObject
    {
        public enum documentType
        {
            /// <summary>
            /// The explicit 8 is the number this type is stored and compared as.
            /// </summary>
            QHDocument = 8
        }

        public centralGeneratedDocuments() : base(XpoDefault.Session) { }
        public centralGeneratedDocuments(Session session) : base(session) { }

        /// <summary>
        /// Key(true) lets the database assign centralStorageID when the object is first saved.
        /// </summary>
        [Key(true)]
        public int centralStorageID { get; set; }
        public byte[] doc { get; set; }
        public string docExt { get; set; }
        public string topic { get; set; }
        public string DocName { get; set; }
        public DateTime docDate { get; set; }
        public string Creator { get; set; }
        public tblTeilnehmer RefTotblTeilnehmerGD { get; set; }
        public documentType DocumentType { get; set; }
        public string RtfText { get; set; }
        public bool isAttachment { get; set; }
        public int isAttachedToDocId { get; set; }

        /// <summary>
        /// Decompresses doc and then deserialises it with the binder that admits only MemoryStream,
        /// which gives back the stream that convertToCompressedByte stored. The caller owns the
        /// result. A null doc makes the MemoryStream constructor throw, and bytes that are not gzip
        /// data or that hold another type throw too.
        /// </summary>
        public MemoryStream GetMemoryStream()
        {
            using (MemoryStream ms = new MemoryStream(doc))
                return (MemoryStream)new BinaryFormatter { Binder = streamHelper.StoredStreamBinder }.Deserialize(new MemoryStream(streamHelper.Decompress(ms)));
        }

        /// <summary>
        /// Writes the decoded file to documents\DocName beside the program, replacing any file of
        /// that name, and returns that path. The documents folder must already exist;
        /// globaleWerte's constructor creates it.
        /// </summary>
        public string GetFilePath()
        {
            string path = Path.Combine(streamHelper.AssemblyDirectory, "documents", DocName);
            using (MemoryStream ms = GetMemoryStream())
                streamHelper.ConvertMemoryStreamToFileStream(ms, path);
            return path;
        }
    }

    public class centralGeneratedDocumentsResolved : XPLiteObject
    {
        public centralGeneratedDocumentsResolved() : base(XpoDefault.Session) { }
        public centralGeneratedDocumentsResolved(Session session) : base(session) { }

        [Key(true)]
        public int ID { get; set; }
        public int ResolvedDocumentID { get; set; }
    }

    public class centralStorageEngine : XPLiteObject
    {
        public centralStorageEngine() : base(XpoDefault.Session) { }
        public centralStorageEngine(Session session) : base(session) { }

        [Key(true)]
        public int ID { get; set; }
        public string topic { get; set; }
        public string DocName { get; set; }
        public string docExt { get; set; }
        public byte[] doc { get; set; }
    }

    public class tblTeilnehmer : XPLiteObject
    {
        public tblTeilnehmer() : base(XpoDefault.Session) { }
        public tblTeilnehmer(Session session) : base(session) { }

        [Key(true)]
        public int TNID { get; set; }
        public string DisplayName { get; set; }
        public bool Participant { get; set; }
        public bool internerMitarbeiter { get; set; }
        public int GroupIndex { get; set; }
        public int Reference { get; set; }
        public bool Multiplikator { get; set; }
        public string MultiplikatorBeschreibung { get; set; }
    }

    public class tblTarifeTeilnehmer : XPLiteObject
    {
        public tblTarifeTeilnehmer() : base(XpoDefault.Session) { }
        public tblTarifeTeilnehmer(Session session) : base(session) { }

        [Key(true)]
        public int ID { get; set; }
        public int CertificateDocID { get; set; }
        public bool CertificateGenerated { get; set; }
    }
}
