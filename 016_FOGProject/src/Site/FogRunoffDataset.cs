/*
 * Keeps the site layers of a runoff dataset in one list, plus separate lists for the Separate and
 * Storm types, all filled together by AddSiteLayer. The list properties return copies, while the
 * index and name getters read the internal lists directly. Subclasses add layers and can supply a
 * default symbol, which is created on first use.
 */
using ESRI.ArcGIS.Display;
using FOG.Interfaces;
using FOG.Project.Structure;
using System.Collections.Generic;
using System.Linq;

namespace FOG.Project.Site
{
	/// <summary>
	/// Description of FogRunoffDataset.
	/// </summary>
	public class FogRunoffDataset: IFogRunoffDataset
	{
		protected IFogExtension m_extension;
		
		private readonly List<IFogSiteLayer> m_layers = new List<IFogSiteLayer>();
		private readonly List<IFogSeparateSiteLayer> m_separateLayers = new List<IFogSeparateSiteLayer>();
		private readonly List<IFogStormSiteLayer> m_stormLayers = new List<IFogStormSiteLayer>();

        private ISymbol m_defaultGraphicSymbol;
		
		public FogRunoffDataset(IFogExtension extension)
		{
            this.m_extension = extension;
		}
		
		protected void AddSiteLayer(IFogSiteLayer layer)
		{
			this.m_layers.Add(layer);
			// The casts rely on LayerType matching the interface: a layer reporting Separate or
			// Storm must implement the matching interface, or the cast throws
			// InvalidCastException.
			if(layer.LayerType == SiteLayerType.Separate) {
				this.m_separateLayers.Add((IFogSeparateSiteLayer)layer);
			}else if(layer.LayerType == SiteLayerType.Storm) {
				this.m_stormLayers.Add((IFogStormSiteLayer)layer);
			}
		}
		
		public int LayerCount { 
			get { return this.m_layers.Count; }
		}
		
		public int StormLayerCount { 
			get { return this.m_stormLayers.Count; }
		}
		
		public int SeparateLayerCount { 
			get { return this.m_separateLayers.Count; }
		}
		
		public IList<string> LayerNames { 
			get { 
				// Names in insertion order, built into a new list on each call.
				return this.m_layers.Select(layer => layer.Name).ToList();
			}
		}
		
		public IList<IFogSiteLayer> Layers { 
            get { return new List<IFogSiteLayer>(this.m_layers); }
		}
		
		public IList<IFogStormSiteLayer> StormLayers { 
			get { return new List<IFogStormSiteLayer>(this.m_stormLayers); }
		}
		
		public IList<IFogSeparateSiteLayer> SeparateLayers { 
            get { return new List<IFogSeparateSiteLayer>(m_separateLayers); }
		}
		
		public IFogSiteLayer GetLayer(int index)
		{
            // An index out of range throws ArgumentOutOfRangeException from List.
            return this.m_layers[index];
		}
		
		public IFogStormSiteLayer GetStormLayer(int index)
		{
            return this.m_stormLayers[index];
		}
		
		public IFogSeparateSiteLayer GetSeparateLayer(int index)
		{
			return this.m_separateLayers[index];
		}
		
		public IFogSiteLayer GetLayer(string name)
		{
            // Returns the first layer with exactly that name, or null if there is none.
            return this.m_layers.FirstOrDefault(layer => layer.Name == name);
		}
		

		public IFogStormSiteLayer GetStormLayer(string name)
		{
            return this.m_stormLayers.FirstOrDefault(layer => layer.Name == name);
		}
		
		public IFogSeparateSiteLayer GetSeparateLayer(string name)
		{
            return this.m_separateLayers.FirstOrDefault(layer => layer.Name == name);
		}
		
		public ISymbol DefaultGraphicSymbol { 
			get { 
				// Calls CreateDefaultGraphicSymbol until it returns a non-null symbol; with the
				// base version, each read returns null.
				if(this.m_defaultGraphicSymbol == null)
					this.m_defaultGraphicSymbol = this.CreateDefaultGraphicSymbol();
				return this.m_defaultGraphicSymbol;
			}
		}

        public virtual void Setup()
        {
            // Needs a current project whose structure implements IFogStructureInitialize;
            // otherwise this throws.
            IFogStructureInitialize structureInit = (IFogStructureInitialize)this.m_extension.ProjectRepository.CurrentProject.Structure;
            structureInit.Update();
        }

        protected virtual ISymbol CreateDefaultGraphicSymbol()
		{
            // Subclasses can override this to provide a default symbol; null means there is none.
            return null;
		}
	}
}
