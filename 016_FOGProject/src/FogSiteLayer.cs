/*
 * Describes one named site layer: its project element is looked up by name in the current
 * project's structure on each access, and its symbol is built by the supplied factory and then
 * cached.
 */
using System;
using ESRI.ArcGIS.Display;
using FOG.Interfaces;

namespace FOG.Project
{
	/// <summary>
	/// Description of FogSiteLayer.
	/// </summary>
	public class FogSiteLayer : IFogSiteLayer
	{
		private IFogExtension m_extension;
		public FogSiteLayer(string name, Func<ISymbol> graphicSymbolConstructor, IFogExtension extension)
		{
			// Defaults to Layer; subclasses overwrite it after this constructor runs.
			this.LayerType = SiteLayerType.Layer;
            this.Name = name;
            
            this.m_extension = extension;
            this.GraphicSymbolConstructor = graphicSymbolConstructor;
		}
		
		public string Name { get; private set; }
		public SiteLayerType LayerType { get; protected set; }
		
        public IFogElement Element
        {
			get {
				var project = this.m_extension.ProjectRepository.CurrentProject;
                // Returns null when no project is open; otherwise the lookup runs again on every
                // call.
                return project != null ? project.Structure[this.Name] : null;
            }
        }
        
		private ISymbol m_graphicSymbol;
		protected Func<ISymbol> GraphicSymbolConstructor { get; private set; }
        public ISymbol GraphicSymbol
        {
            get {
				// Built on first read; with no factory, or while the factory returns null, each
				// read returns null and tries again.
				if(this.m_graphicSymbol == null && this.GraphicSymbolConstructor != null)
					this.m_graphicSymbol = this.GraphicSymbolConstructor();
            	return this.m_graphicSymbol;
            }
        }
	}
}
