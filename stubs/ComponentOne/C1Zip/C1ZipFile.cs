// Plain stand-in for ComponentOne C1Zip: a zip archive written through DotNetZip (Ionic.Zip).
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;

namespace C1.C1Zip
{
    /// <summary>The entries of an archive; entries added inside a batch are written at CloseBatch.</summary>
    public class C1ZipEntryCollection
    {
        private readonly C1ZipFile owner;

        internal C1ZipEntryCollection(C1ZipFile owner)
        {
            this.owner = owner;
        }

        /// <summary>Adds the file under its name only.</summary>
        public void Add(string fileName)
        {
            Add(fileName, 0);
        }

        /// <summary>Adds the file keeping the given number of its folder levels in the entry name.</summary>
        public void Add(string fileName, int pathLevels)
        {
            owner.AddFile(fileName, pathLevels);
        }

        public int Count => owner.Count;
    }

    public class C1ZipFile : IDisposable
    {
        private ZipFile zip;
        private int batch;

        public C1ZipFile()
        {
            Entries = new C1ZipEntryCollection(this);
        }

        public C1ZipEntryCollection Entries { get; }

        internal int Count => zip?.Count ?? 0;

        /// <summary>Starts a new archive at the path (an existing file is replaced).</summary>
        public void Create(string fileName)
        {
            zip?.Dispose();
            if (File.Exists(fileName)) File.Delete(fileName);
            zip = new ZipFile(fileName);
            zip.Save();
        }

        public void Open(string fileName)
        {
            zip?.Dispose();
            zip = ZipFile.Read(fileName);
        }

        public void OpenBatch()
        {
            batch++;
        }

        public void CloseBatch()
        {
            if (batch > 0) batch--;
            if (batch == 0) zip?.Save();
        }

        internal void AddFile(string fileName, int pathLevels)
        {
            if (zip == null) throw new InvalidOperationException("No archive is open.");
            var folders = new List<string>();
            DirectoryInfo dir = new FileInfo(fileName).Directory;
            while (dir != null && dir.Parent != null && folders.Count < pathLevels)
            {
                folders.Insert(0, dir.Name);
                dir = dir.Parent;
            }
            zip.UpdateFile(fileName, string.Join("/", folders));
            if (batch == 0) zip.Save();
        }

        public void Close()
        {
            zip?.Dispose();
            zip = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
