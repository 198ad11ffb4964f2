using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace Evdania.Extran.Database
{
    /// <summary>
    /// Reads the list and image values kept in BLOB columns. A list BLOB is a 4-byte count followed
    /// by its items, little-endian: int as 4 bytes, double as 8 bytes, a time span as its minutes
    /// (double) followed by the value (double), a string as its UTF-8 byte length (int) and bytes.
    /// An image BLOB holds the image file (e.g. PNG).
    /// </summary>
    public static class BLOBConverter
    {
        public static List<string> BLOB2ListString(byte[] blob)
        {
            List<string> list = new List<string>();
            using (BinaryReader reader = Open(blob))
            {
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    int length = reader.ReadInt32();
                    list.Add(Encoding.UTF8.GetString(reader.ReadBytes(length)));
                }
            }
            return list;
        }

        public static List<double> BLOB2ListDouble(byte[] blob)
        {
            List<double> list = new List<double>();
            using (BinaryReader reader = Open(blob))
            {
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    list.Add(reader.ReadDouble());
                }
            }
            return list;
        }

        public static List<int> BLOB2ListInt(byte[] blob)
        {
            List<int> list = new List<int>();
            using (BinaryReader reader = Open(blob))
            {
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    list.Add(reader.ReadInt32());
                }
            }
            return list;
        }

        public static List<EvdaniaKeyValuePair<TimeSpan, double>> BLOB2ListTimeSpanDouble(byte[] blob)
        {
            List<EvdaniaKeyValuePair<TimeSpan, double>> list = new List<EvdaniaKeyValuePair<TimeSpan, double>>();
            using (BinaryReader reader = Open(blob))
            {
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    TimeSpan key = TimeSpan.FromMinutes(reader.ReadDouble());
                    list.Add(new EvdaniaKeyValuePair<TimeSpan, double>(key, reader.ReadDouble()));
                }
            }
            return list;
        }

        public static Bitmap BLOB2Bitmap(byte[] blob)
        {
            // The bitmap is copied, so it does not depend on the stream staying open.
            using (MemoryStream stream = new MemoryStream(blob))
            using (Image image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }

        private static BinaryReader Open(byte[] blob)
        {
            // An empty BLOB is an empty list.
            if (blob == null || blob.Length == 0)
            {
                blob = new byte[4];
            }
            return new BinaryReader(new MemoryStream(blob), Encoding.UTF8);
        }
    }
}
