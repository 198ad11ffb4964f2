/*
 * Creates a new folder, named by a fresh GUID, under the user's temp path when constructed and
 * deletes it again on Dispose, so a using block bounds the folder's lifetime.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace FOG.Common.Files
{
    public class FogTemporaryDirectory : IDisposable
    {
        #region constructors
        public FogTemporaryDirectory()
        {
            DirectoryPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            FileSystemContext.Default.CreateDirectory(DirectoryPath);
        }

        #endregion

        #region properties

        /// <summary>
        /// Kept out of XML serialization, and set to null once the folder has been deleted.
        /// </summary>
        [XmlIgnore]
        public String DirectoryPath { get; private set; }

        #endregion

        #region IDisposable members

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
			if(disposing)
			{
                GC.SuppressFinalize(this);
			}
            FileSystemContext.Default.DeleteDirectory(DirectoryPath, true);
            DirectoryPath = null;
        }

        #endregion
    }
}
