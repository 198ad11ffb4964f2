/*
 * Scratch workspace provider that, after the base constructor runs, replaces the factory with a
 * file geodatabase scratch workspace factory.
 */
using System;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Common
{
	public class FileScratchWorkspaceProvider : ScratchWorkspaceProvider
	{
		public FileScratchWorkspaceProvider()
		{
      // FileGDB
      m_scratchWorkspaceFactory = new ESRI.ArcGIS.DataSourcesGDB.FileGDBScratchWorkspaceFactoryClass();
		}
	}
}
