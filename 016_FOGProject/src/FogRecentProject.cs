/*
 * Holds one recent-project entry by its stored path; the name comes from the file name, and
 * existence is checked against the file system on every read.
 */
using System.IO;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project
{
	internal class FogRecentProject : IFogRecentProject
	{
		public FogRecentProject(string mxdFilePath)
		{
			MxdFilePath = mxdFilePath;
		}

		public string Name
		{
			get { return Path.GetFileNameWithoutExtension(MxdFilePath); }
		}

		public string MxdFilePath { get; private set; }

		/// <summary>
		/// Entries where this is false are skipped when the recent-projects list is loaded.
		/// </summary>
		public bool Exists
		{
            get { return FileSystemContext.Default.FileExists(MxdFilePath); }
		}
	}
}
