/*
 * Converts between .NET strings and in-memory blob streams, with the text stored as UTF-16
 * little-endian bytes (Encoding.Unicode). ConvertToString reads a blob's bytes back out, and
 * ConvertToBlob writes a string into a new stream.
 */
using System;
using System.Text;
using FOG.Common;
using ESRI.ArcGIS.esriSystem;

namespace FOG.Project
{
    internal class FOGBlobConverter
    {
        public static string ConvertToString(object obj)
        {
            string str = "";
            try{

                if (!CommonUtils.IsNull(obj))
                {
                    object _obj;
                    ((IMemoryBlobStreamVariant)obj).ExportToVariant(out _obj);
                    // ExportToVariant hands back the blob's whole content as a byte array. If the
                    // cast or export throws, the empty catch leaves str as "".
                    byte[] bytes = (byte[])_obj;
                    // Each character takes two bytes here, so a 4-byte blob decodes to a
                    // two-character string.
                    str = Encoding.Unicode.GetString(bytes);
                }
              
            }catch (Exception)
            {
            }

            return str;
        }

        public static object ConvertToBlob(string str)
        {
            IMemoryBlobStream mbs = new MemoryBlobStreamClass();
            // A null or empty string skips the write, so the caller gets an empty stream and never
            // null.
            if (!string.IsNullOrEmpty(str))
            {
                try
                {
                    byte[] bytes = Encoding.Unicode.GetBytes(str);
                    uint written;
                    // RemoteWrite takes the buffer by reference to its first element. For example,
                    // "AB" gives 4 bytes written from bytes[0].
                    mbs.RemoteWrite(ref bytes[0], (uint)bytes.Length, out written);
                    mbs.Commit(0);

                }catch (Exception)
                {
                }

            }
            return mbs;
        }
    }
}
