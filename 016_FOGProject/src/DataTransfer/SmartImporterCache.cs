/*
 * Holds the manhole and pipe caches and forwards adds, ID lookups and cache loads to them. Setting
 * Structure passes it on to both caches.
 */
using FOG.Interfaces;
namespace FOG.Project.DataTransfer
{
	public abstract class SmartImporterCache
	{
		
		private IFogStructure m_structure;
		public ManholeSmartImporterCache Manholes { get; protected set; }
		public PipeSmartImporterCache Pipes { get; protected set; }

		public IFogStructure Structure
		{
			get
			{
				return m_structure;
			}
			set
			{
				m_structure = value;
				Manholes.Structure = value;
				Pipes.Structure = value;
			}
		}

		protected SmartImporterCache()
			: base()
		{
			// Only the manhole cache is created here, so a subclass must assign Pipes before
			// Structure is set or any pipe method is used.
			Manholes = new ManholeSmartImporterCache();
		}
		public virtual void CacheManholesInfo()
		{
			Manholes.Cache();
		}
		public void AddManhole(ImportManholeInfo manhole)
		{
			Manholes.Add(manhole.ID, manhole);
		}
		public ImportManholeInfo TryGetManhole(string id)
		{
			return Manholes.TryGet(id);
		}

		public virtual void CachePipesInfo()
		{
			Pipes.Cache();
		}
		public void AddPipe(ImportPipeInfo pipe)
		{
			Pipes.Add(pipe.ID, pipe);
		}
		public ImportPipeInfo TryGetPipe(string id)
		{
			return Pipes.TryGet(id);
		}

		
	}
}
