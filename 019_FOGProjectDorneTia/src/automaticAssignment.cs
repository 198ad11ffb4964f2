/*
 * Declares option sets for automatic assignment. The common set holds a catchment set and a core
 * site set, each with an activation flag. Catchment options choose the method, the relative
 * position and whether only selected catchments are used. The two site option sets share relative
 * position, representation points layer, selected-only flag and layer list; one adds a data
 * location, and the core one adds a layer list type.
 */
using FOG.Interfaces;
using FOG.Project.Catchment;
using FOG.Project.DorneTia.Catchment;

namespace FOG.Project.DorneTia
{
	public interface IAutomaticAssigningCommonOptions
	{
		IAutomaticCatchmentAssigningOptions CatchmentOptions { get; }
		bool IsCatchmentOptionsActivated { get; set; }
		bool IsSiteDataOptionsActivated { get; set; }
		IHeCoreAutomaticSiteAssigningOptions SiteDataOptions { get; }
	}

	public interface IAutomaticSiteAssigningOptions: IAutomaticAssigningOptions
	{
		SiteFeatureRelativePosition RelativePosition { get; set; }
		ESRI.ArcGIS.Carto.IFeatureLayer RepresentationPointsLayer { get; set; }
		bool SelectedSiteData { get; set; }
		SiteDataLocation SiteDataLocation { get; set; }
		System.Collections.Generic.IList<IFogSiteLayer> SiteLayers { get; set; }
	}

	public interface IAutomaticCatchmentAssigningOptions: IAutomaticAssigningOptions
	{
		CatchmentAssigningMethod Method { get; set; }
		CatchmentFeatureRelativePosition RelativePosition { get; set; }
		bool SelectedCatchments { get; set; }
	}

	public interface IHeCoreAutomaticSiteAssigningOptions: IAutomaticAssigningOptions
	{
		SiteFeatureRelativePosition RelativePosition { get; set; }
		ESRI.ArcGIS.Carto.IFeatureLayer RepresentationPointsLayer { get; set; }
		bool SelectedSiteData { get; set; }
		SiteLayerListType SiteLayerListType { get; set; }
		System.Collections.Generic.IList<IFogSiteLayer> SiteLayers { get; set; }
	}
}
