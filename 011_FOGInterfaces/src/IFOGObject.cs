/*
 * Represents a single editable object that combines dynamic-object behaviour with the object,
 * broadcastable and structure event interfaces. It reaches its extension, project and structure,
 * reports its OID, group and status, and links to associated, geometrically linked and parent
 * objects. It creates and keeps Windows Forms controls, copies values into a feature buffer,
 * reloads from its feature, stores itself and dependent external data, validates and repairs
 * warnings, and reacts to selecting-tool activation.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGObject.
  /// </summary>
  public interface IFogObject : IFOGDynamicObject, IFogObjectEvents, IFogObjectBroadcastableEvents, IFogStructureEvents
  {
    IFogExtension Extension { get; }

    /// <summary>
    /// current project (may not be opened)
    /// </summary>
    ICalveNia Project { get; }

    IFogStructure Structure { get; }
    
    int OID { get; }
    string ID { get; }

    IFogObjectGroup Group { get; }


    IList<IFogObject> GetAssociatedObjects(string groupName);

    bool HasAnyAssociationFromList(params string[] associatedGroupNames);

    IList<IFogObject> GetGeometricallyLinkedObjects(string groupName);

    IFogObject Parent { get; }

    FogObjectStatus Status { get; }
    
    bool HasOwnControl { get; }

    Control CreateAndStoreNewControl();

    void DeleteOrphanControls();

    void CopyValuesToBuffer(IFeatureBuffer buffer);

    IGeometry Geometry { get; set; }

    /// <summary>
    /// Takes the link object together with that object's new geometry and this object's old
    /// geometry.
    /// </summary>
    void MoveGeometryByLinkObject(
      IFogObject linkObject, IGeometry newLinkObjectGeometry, IGeometry oldOwnGeometry);

    void Reset();

    void ReloadValuesFromFeature();

    bool Store();

    void StoreDependentExternalData(string callingGroup, string callingObjectId);

    void ShowNotModalInfoDialog();

    void ShowModalInfoDialog();

    IFogObjectValidationResult ValidateObject();
    void RepairWarnings();

    bool IsModified { get; }

    IFOGObjectName FullName { get; }

    bool UsesOidAsId { get; }

    void AddExternalObjectControlToCorrespondentTab(IFogObject externalObject);

    void DeleteObject();

    void OnSelectingToolDeactivated();

    void OnSelectingToolActivated(string groupName, string controlName);

    void KillAsInvalid();
  }
}
