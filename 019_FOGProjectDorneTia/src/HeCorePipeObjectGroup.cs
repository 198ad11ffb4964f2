/*
 * Configures the pipe object group: its element name, captions and PIPE_ID key field. It disallows
 * simple creation and registers the groups a pipe relates to. Manholes connect to a pipe through
 * its from and to manhole IDs. Weirs, pumps, orifices and connection points are contained in a
 * pipe through its PIPE_ID. Geometric links declare which of these groups follow the pipe's line
 * as segments, as points or as related objects.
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
  public abstract class HeCorePipeObjectGroup : FOGHystemExtranObjectGroup
  {
    #region Constructors

    protected HeCorePipeObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
    {
      Init(project, groupFactory, this, StructureConstants.Pipes.ELEMENT_NAME, DorneTia.Properties.Resources.PIPE_GROUP_NAME,
                   DorneTia.Properties.Resources.PIPE_EDITOR_TITLE, StructureConstants.Pipes.PIPE_ID, null);
      CanSimpleCreate = false;

      ExtraObjectCount = 1;

      // Both initializers are virtual and are called from this constructor, so an override runs
      // before the derived class's own constructor body and cannot rely on fields that body sets.
      InitializeAssociatedGroups();
      InitializeGeometryLinks();
    }

    protected virtual void InitializeGeometryLinks()
    {
      // Other pipes and manholes are linked as segments; weirs, pumps and orifices as points;
      // connection points only as related objects.
      LinkGeometry(StructureConstants.Pipes.ELEMENT_NAME, fogGeometricallyLinkType.FOG_LINK_SEGMENT);
      LinkGeometry(StructureConstants.Manholes.ELEMENT_NAME, fogGeometricallyLinkType.FOG_LINK_SEGMENT);

      LinkGeometry(HeStructureConstants.Weirs.ELEMENT_NAME, fogGeometricallyLinkType.FOG_LINK_POINT);
      LinkGeometry(StructureConstants.Pumps.ELEMENT_NAME, fogGeometricallyLinkType.FOG_LINK_POINT);
      LinkGeometry(HeStructureConstants.Orifices.ELEMENT_NAME, fogGeometricallyLinkType.FOG_LINK_POINT);

      LinkGeometry(StructureConstants.ConnectionPoints.ELEMENT_NAME, fogGeometricallyLinkType.FOG_LINK_RELATED);
    }

    protected virtual void InitializeAssociatedGroups()
    {
      m_associatedGroupNames.Add(StructureConstants.Pipes.ELEMENT_NAME);

      // Manholes use two key pairs: FROM_MANHOLE_ID and TO_MANHOLE_ID each map to MANHOLE_ID,
      // which matches the from and to ends that HeCorePipeObject reads.
      AddAssociatedGroup(StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.Pipes.FROM_MANHOLE_ID, StructureConstants.Manholes.MANHOLE_ID,
                         StructureConstants.Pipes.TO_MANHOLE_ID, StructureConstants.Manholes.MANHOLE_ID, fogGroupAssociationType.FOG_GROUP_CONNECTED);

      // Contained structures share the pipe's key: PIPE_ID maps to their own ID field, so a
      // contained object's ID equals its pipe's ID.
      AddAssociatedGroup(HeStructureConstants.Weirs.ELEMENT_NAME, StructureConstants.Pipes.PIPE_ID, HeStructureConstants.Weirs.WEIR_ID, fogGroupAssociationType.FOG_GROUP_CONTAINED);

      AddAssociatedGroup(StructureConstants.Pumps.ELEMENT_NAME, StructureConstants.Pipes.PIPE_ID, StructureConstants.Pumps.PUMP_ID, fogGroupAssociationType.FOG_GROUP_CONTAINED);

      AddAssociatedGroup(HeStructureConstants.Orifices.ELEMENT_NAME, StructureConstants.Pipes.PIPE_ID, HeStructureConstants.Orifices.ORIFICE_ID,
                        fogGroupAssociationType.FOG_GROUP_CONTAINED);

      AddAssociatedGroup(StructureConstants.ConnectionPoints.ELEMENT_NAME, StructureConstants.Pipes.PIPE_ID, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID,
                        fogGroupAssociationType.FOG_GROUP_CONTAINED);
    }

    #endregion
  }
}
