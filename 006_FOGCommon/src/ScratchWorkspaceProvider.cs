using System;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common.ArcGisSystem;

namespace FOG.Common
{
	/// <summary>
	/// Hands out empty scratch workspaces from a single factory.
	/// </summary>
	public class ScratchWorkspaceProvider : IDisposable
	{
		/// <summary>
		/// Хранит фабрику для создания рабочих пространств во временном каталоге.
		/// </summary>
    protected IScratchWorkspaceFactory m_scratchWorkspaceFactory;

		/// <summary>
		/// Инициализирует новый экземпляр класса ScratchWorkspaceProvider.
		/// </summary>
		public ScratchWorkspaceProvider()
		{			
			// Shares the default context's factory rather than creating one per provider.
			m_scratchWorkspaceFactory = WorkspaceFactoryContext.Default.GetOrCreateScratchWorkspaceFactory();
		}

		~ScratchWorkspaceProvider()
		{
			Dispose(false);
		}

		/// <summary>
		/// Создает пустое рабочее пространство во временном каталоге.
		/// </summary>
		/// <returns>Созданное рабочее пространство.</returns>
		public IFeatureWorkspace CreateWorkspace()
		{
			return (IFeatureWorkspace)m_scratchWorkspaceFactory.CreateNewScratchWorkspace();
		}

		public void Dispose()
		{
			Dispose(true);
		}

    private void Dispose(bool disposing)
    {
      if (disposing)
      {
        // After an explicit Dispose the finalizer no longer needs to run.
        GC.SuppressFinalize(this);
      }
      // Only drops the factory reference; workspaces already handed out are not touched.
      m_scratchWorkspaceFactory = null;
    }
	}
}
