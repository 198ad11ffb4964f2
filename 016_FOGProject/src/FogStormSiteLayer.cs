/*
 * Storm site layer whose pervious level starts at 0.0; its impervious level is computed as one
 * minus the pervious level, so 0.3 pervious gives 0.7.
 */
using System;
using ESRI.ArcGIS.Display;
using FOG.Interfaces;

namespace FOG.Project
{
	/// <summary>
	/// Description of FogStormSiteLayer.
	/// </summary>
	public sealed class FogStormSiteLayer : FogSiteLayer, IFogStormSiteLayer
	{
	    public FogStormSiteLayer(string name, Func<ISymbol> graphicSymbolConstructor, IFogExtension extension)
			: base(name, graphicSymbolConstructor, extension)
		{
		    this.LayerType = SiteLayerType.Storm;
            this.DefaultPerviousLevel = 0.0;
	    }

        public double DefaultPerviousLevel { get; set; }

        public double DefaultImperviousLevel { get { return 1.0 - this.DefaultPerviousLevel; } }

        public bool UseCustomPerviousLevel { get; private set; }
	}
}
