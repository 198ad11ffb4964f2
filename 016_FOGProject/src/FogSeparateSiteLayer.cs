/*
 * Site layer that only changes its layer type to Separate; name, symbol factory and element lookup
 * all come from FogSiteLayer.
 */
using System;
using ESRI.ArcGIS.Display;
using FOG.Interfaces;

namespace FOG.Project
{
	/// <summary>
	/// Description of FogSeparateSiteLayer.
	/// </summary>
	public sealed class FogSeparateSiteLayer : FogSiteLayer, IFogSeparateSiteLayer
	{
		public FogSeparateSiteLayer(string name, Func<ISymbol> graphicSymbolConstructor, IFogExtension extension)
			: base(name, graphicSymbolConstructor, extension)
		{
			this.LayerType = SiteLayerType.Separate;
		}
	}
}
