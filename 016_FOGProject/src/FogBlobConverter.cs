/*
 * Converts text to and from in-memory blob values, encoding strings as UTF-16 little-endian bytes
 * (Encoding.Unicode) in both directions so the pair round-trips. Failures are swallowed: reading
 * gives an empty string, writing gives the stream as far as it got.
 */
using ESRI.ArcGIS.esriSystem;
using System;
using System.Data;
using System.Text;

namespace FOG.Project
{
    internal class FogBlobConverter
    {
        public static string ConvertToString(object obj)
        {
            string str = "";
            try
            {
                if (FOG.Common.CommonUtils.IsNull(obj))
                {
                    return "";
                }

                // The value must be a memory blob stream; any other type fails the cast and the
                // method returns an empty string.
                IMemoryBlobStreamVariant inMemoryBlobStreamVariant = (IMemoryBlobStreamVariant)obj;

                object oBuffer;
                inMemoryBlobStreamVariant.ExportToVariant(out oBuffer);
                byte[] buffer = (byte[])oBuffer;
                str = System.Text.Encoding.Unicode.GetString(buffer);
            }
            catch (Exception)
            {
            }
            return str;
        }

        public static object ConvertToBlob(string str)
        {
            IMemoryBlobStream memoryBlobStream = new MemoryBlobStreamClass();

            // Null or empty text returns an empty stream before writing, since a zero-length
            // buffer has no element 0 to pass to RemoteWrite.
            if (string.IsNullOrEmpty(str))
            {
                return memoryBlobStream;
            }
            try
            {
                byte[] buffer;

                buffer = System.Text.Encoding.Unicode.GetBytes(str);
                uint tempWrittenCount;
                // The COM stream receives the array by reference to its first element plus the
                // byte length, then Commit is called.
                memoryBlobStream.RemoteWrite(ref buffer[0], (uint)buffer.Length, out tempWrittenCount);

                memoryBlobStream.Commit(0);
            }
            catch (Exception)
            {
            }

            return memoryBlobStream;
        }
    }
}
