/*
 * Describes a data layer set tied to a project and a geodatabase workspace: its structure, fields,
 * class type, prefix, group-editing and selection state, object group, site-layer details, layer
 * definition and an external flag. Refresh has three overloads: plain, with a selection flag, or
 * for a view draw phase.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFogElement.
  /// </summary>
  public interface IFogElement : IFogDataLayerSet
	{
    ICalveNia Project { get; }
    IWorkspace Workspace { get; }

    IFogStructure Structure { get; }
    
    IFogFields Fields { get; }
    
    ObjectClassType ClassType { get; }
    
    string Prefix { get; }

    bool IsAllowGroupEditing { get; }
    
    bool IsExistSelection { get; }
    
    int  SelectedFeatureCount { get; }

    void Refresh();
    
    void Refresh(bool withSelection);
    
    void Refresh(esriViewDrawPhase type);
    
    IFogObjectGroup FogObjectGroup { get; }

    bool IsSiteLayer { get; }

    IFogSiteLayer SiteLayer { get; }

    SiteLayerType SiteLayerType { get; }

    IFogLayerDefinition LayerDefinition { get; }


    bool IsExternal { get; }
  }  
}
