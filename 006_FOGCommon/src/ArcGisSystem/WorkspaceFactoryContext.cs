using System;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Common.ArcGisSystem
{
    /// <summary>
    /// Keeps one instance of each workspace factory for the life of the process and creates each
    /// one the first time it is asked for.
    /// </summary>
    public class WorkspaceFactoryContext : IWorkspaceFactoryContext
    {
        private IWorkspaceFactory m_fileGdbWorkspaceFactory;
        private IWorkspaceFactory m_fileMdbWorkspaceFactory;
        private IWorkspaceFactory m_shapefileWorkspaceFactory;
        private IWorkspaceFactory m_rasterWorkspaceFactory;
        private IScratchWorkspaceFactory2 m_scratchWorkspaceFactory;
        private IWorkspaceFactory m_inMemoryWorkspaceFactory;

        private static IWorkspaceFactoryContext m_defaultContext;

        private WorkspaceFactoryContext()
        {
        }

        public static IWorkspaceFactoryContext Default
        {
            get
            {
                // Not locked: two threads arriving at once could each create a context.
                if (m_defaultContext == null)
                {
                    m_defaultContext = new WorkspaceFactoryContext();
                }
                return m_defaultContext;
            }
        }

        /// <summary>
        /// Gets the file MDB workspace factory, create one if necessary
        /// </summary>
        public IWorkspaceFactory GetOrCreateMdbWorkspaceFactory()
        {
            if (m_fileMdbWorkspaceFactory == null)
            {
                m_fileMdbWorkspaceFactory = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass();
            }
            return m_fileMdbWorkspaceFactory;
        }

        ///<summary>
        /// Gets the shapefile workspace factory, create one if necessary
        ///</summary>
        public IWorkspaceFactory GetOrCreateShapefileWorkspaceFactory()
        {
            if (m_shapefileWorkspaceFactory == null)
            {
                m_shapefileWorkspaceFactory = new ESRI.ArcGIS.DataSourcesFile.ShapefileWorkspaceFactoryClass();
            }
            return m_shapefileWorkspaceFactory;
        }

        /// <summary>
        /// Gets the file GDB workspace factory, create one if necessary
        /// </summary>
        public IWorkspaceFactory GetOrCreateFileGdbWorkspaceFactory()
        {
            if (m_fileGdbWorkspaceFactory == null)
            {
                m_fileGdbWorkspaceFactory = new ESRI.ArcGIS.DataSourcesGDB.FileGDBWorkspaceFactoryClass();
            }
            else
            {
                try
                {
                    //Sometimes we loss connection which causes exception to be thrown.
                    //In this case, we need to re-initialize.
                    m_fileGdbWorkspaceFactory.GetClassID();
                }
                catch
                {
                    // Any error at all is taken to mean the factory is dead, and a new factory
                    // replaces it.
                    m_fileGdbWorkspaceFactory = new ESRI.ArcGIS.DataSourcesGDB.FileGDBWorkspaceFactoryClass();
                }
            }
            return m_fileGdbWorkspaceFactory;
        }

        public IWorkspaceFactory GetOrCreateRasterWorkspaceFactory()
        {
            if (m_rasterWorkspaceFactory == null)
            {
                m_rasterWorkspaceFactory = new ESRI.ArcGIS.DataSourcesRaster.RasterWorkspaceFactoryClass();
            }
            return m_rasterWorkspaceFactory;
        }

        public IScratchWorkspaceFactory2 GetOrCreateScratchWorkspaceFactory()
        {
            if (m_scratchWorkspaceFactory == null)
            {
                m_scratchWorkspaceFactory = new ESRI.ArcGIS.DataSourcesGDB.ScratchWorkspaceFactoryClass();
                // Reading the default scratch workspace creates it along with the factory; the
                // value is not kept.
                IWorkspace workspace = m_scratchWorkspaceFactory.DefaultScratchWorkspace;
            }
            return m_scratchWorkspaceFactory;
        }

        public IWorkspaceFactory GetOrCreateInMemoryWorkspaceFactory()
        {
            if (m_inMemoryWorkspaceFactory == null)
            {
                m_inMemoryWorkspaceFactory = new ESRI.ArcGIS.DataSourcesGDB.InMemoryWorkspaceFactoryClass();
            }
            return m_inMemoryWorkspaceFactory;
        }
	}
}
