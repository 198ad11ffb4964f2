/*
 * Configures the pump group as a child of the pipe group, keyed by PUMP_ID, with simple creation
 * allowed and MaxCountObjects set to 1. A pump connects back to its pipe by matching PUMP_ID to
 * PIPE_ID and is geometrically linked to the pipe as a point. After pumps are deleted, the
 * affected names are handed to SetStructureTypeToPipe.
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
  public abstract class HystemExtranPumpObjectGroup : FOGHystemExtranObjectGroup
  {
    #region Constructors

    protected HystemExtranPumpObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
    {
      Init(project, groupFactory, this, StructureConstants.Pumps.ELEMENT_NAME, DorneTia.Properties.Resources.PUMP_GROUP_NAME,
             DorneTia.Properties.Resources.PUMP_EDITOR_TITLE, StructureConstants.Pumps.PUMP_ID, StructureConstants.Pumps.PUMP_ID);
      ParentGroupName = StructureConstants.Pipes.ELEMENT_NAME;

      CanSimpleCreate = true;
      MaxCountObjects = 1;

      // associated groups
      m_associatedGroupNames.Add(StructureConstants.Pumps.ELEMENT_NAME);

      AddAssociatedGroup(StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pumps.PUMP_ID, StructureConstants.Pipes.PIPE_ID, fogGroupAssociationType.FOG_GROUP_CONNECTED);

      // geometric links
      LinkGeometry(StructureConstants.Pipes.ELEMENT_NAME, fogGeometricallyLinkType.FOG_LINK_POINT);
    }

    protected override void OnAfterDelete(IFOGGroupObjectNamesList objectNamesToDelete)
    {
      // The base deletion handling runs first, and only then are the deleted names passed on.
      base.OnAfterDelete(objectNamesToDelete);
      SetStructureTypeToPipe(objectNamesToDelete);
    }

    #endregion
  }
}
