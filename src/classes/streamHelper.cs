/*
 * Converts files to and from the stored form kept in the documents' byte columns: a MemoryStream
 * serialised with BinaryFormatter and then gzip-compressed. convertToCompressedByte writes that
 * form. It is read back by Decompress followed by a BinaryFormatter that uses StoredStreamBinder,
 * as centralGeneratedDocuments.GetMemoryStream does. The other members handle file input and
 * output, button bounds and grid layouts.
 */
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace K3.classes
{
    public static class streamHelper
    {
        public static string AssemblyDirectory => Path.GetDirectoryName(typeof(streamHelper).Assembly.Location);

        public static MemoryStream CreateMemoryStream(string path) => new MemoryStream(File.ReadAllBytes(path));

        // The stored form of a file: the MemoryStream serialised, then compressed.
        public static byte[] convertToCompressedByte(MemoryStream m)
        {
            using (MemoryStream output = new MemoryStream())
            {
                // The zip stream is disposed before ToArray so that the gzip footer has been
                // written into output.
                using (GZipStream zip = new GZipStream(output, CompressionMode.Compress))
                    new BinaryFormatter().Serialize(zip, m);
                return output.ToArray();
            }
        }

        // Reads back only the MemoryStream that the stored form holds: any other type in the bytes is refused.
        public static readonly SerializationBinder StoredStreamBinder = new MemoryStreamBinder();

        sealed class MemoryStreamBinder : SerializationBinder
        {
            /// <summary>
            /// Only the type name is compared and assemblyName is ignored, so a MemoryStream
            /// recorded under any assembly name still binds.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName) =>
                typeName == typeof(MemoryStream).FullName ? typeof(MemoryStream) : throw new SerializationException("Unexpected type in a stored document: " + typeName);
        }

        public static byte[] Decompress(MemoryStream ms)
        {
            // leaveOpen keeps the caller's stream usable afterwards. Reading starts at its current
            // Position, which must be the start of the gzip data.
            using (GZipStream zip = new GZipStream(ms, CompressionMode.Decompress, true))
            using (MemoryStream output = new MemoryStream())
            {
                zip.CopyTo(output);
                return output.ToArray();
            }
        }

        // Leaves the stream open: the callers read it again.
        public static void ConvertMemoryStreamToFileStream(MemoryStream stream, string path)
        {
            // File.Create replaces an existing file, and WriteTo copies the whole buffer whatever
            // the stream's Position is.
            using (FileStream file = File.Create(path))
                stream.WriteTo(file);
        }
    }

    public static class HelperClassStreamHelper
    {
        public static Rectangle GetButtonBounds(BaseButton button) => button.Bounds;

        public static byte[] GetBuffer(GridView view)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                view.SaveLayoutToStream(ms);
                return ms.ToArray();
            }
        }
    }
}
