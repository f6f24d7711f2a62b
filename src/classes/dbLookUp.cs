/*
 * Key lookups for participants in a session passed in, and for stored documents always in
 * XpoDefault.Session.
 */
using DevExpress.Xpo;
using K3Daten;

namespace K3.classes
{
    public static class dbLookUp
    {
        public static tblTeilnehmer getTeilnehmerByID(int id, Session session) => session.GetObjectByKey<tblTeilnehmer>(id);

        public static centralGeneratedDocuments getCentralGeneratedDocsByID(int id) => XpoDefault.Session.GetObjectByKey<centralGeneratedDocuments>(id);
    }
}
