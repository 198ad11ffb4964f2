/*
 * Configures the weir group as a child of the pipe group, keyed by WEIR_ID, with simple creation
 * allowed and MaxCountObjects set to 1. A weir connects back to its pipe by matching WEIR_ID to
 * PIPE_ID and is geometrically linked to the pipe as a point. After weirs are deleted, the
 * affected names are passed to SetStructureTypeToPipe.
 */
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.GraphControls;
using FOG.Project;

namespace FOG.Project.DorneTia
{
  public abstract class HystemExtranWeirObjectGroup : FOGHystemExtranObjectGroup
  {
    #region Constructors

    protected HystemExtranWeirObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
    {
      Init(project, groupFactory, this, HeStructureConstants.Weirs.ELEMENT_NAME, DorneTia.Properties.Resources.WEIR_GROUP_NAME,
             DorneTia.Properties.Resources.WEIR_EDITOR_TITLE, HeStructureConstants.Weirs.WEIR_ID, HeStructureConstants.Weirs.WEIR_ID);
      ParentGroupName = StructureConstants.Pipes.ELEMENT_NAME;

      CanSimpleCreate = true;
      MaxCountObjects = 1;

      // associated groups
      m_associatedGroupNames.Add(HeStructureConstants.Weirs.ELEMENT_NAME);

      AddAssociatedGroup(StructureConstants.Pipes.ELEMENT_NAME, HeStructureConstants.Weirs.WEIR_ID, StructureConstants.Pipes.PIPE_ID, fogGroupAssociationType.FOG_GROUP_CONNECTED);

      // geometric links
      LinkGeometry(StructureConstants.Pipes.ELEMENT_NAME, fogGeometricallyLinkType.FOG_LINK_POINT);
    }

    #endregion


    protected override void OnAfterDelete(IFOGGroupObjectNamesList objectNamesToDelete)
    {
      // The base deletion handling completes before the deleted names are passed on.
      base.OnAfterDelete(objectNamesToDelete);
      SetStructureTypeToPipe(objectNamesToDelete);
    }
  }
}
