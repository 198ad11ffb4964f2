/*
 * Adds pipe-related side effects to dataset row editing. When a pipe's type changes, incompatible
 * inlet connections are reset through the catchment engine's resetter. Creating a row in a
 * pipe-group feature class sets the parent pipe's structure type, which subclasses supply; for
 * non-pipe types it also removes the connection point and unassigns its connection rows. On
 * session save the replaced length rule recalculates pipe length and cross-section area, and
 * before the editor stops an operation, pumps lose control-manhole references to deleted manholes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Objects;
using FOG.Project.Objects.Synchronization;
using FOG.Project.Objects.Synchronization.Rules;
using FOG.Project.DorneTia.Catchment;

namespace FOG.Project.DorneTia.Objects
{
public abstract class HeCoreDatasetRowsUpdater : FogDatasetRowsUpdater
{
protected IHeCrossSectionAreaCalculator m_areaCalculator;

public abstract HePipeStructureType GetStructureTypeForElement(IFogElement element);

protected HeCoreDatasetRowsUpdater()
{
CrossSectionAreaUpdater = new HeCrossSectionAreaUpdater();
}

protected IHeIncompatibleInletIdResetter IncompatibleInletIdResetter
{
get
{
// The cast requires Structure.Catchment to be an HeCoreCatchmentEngine; any other engine throws
// InvalidCastException here and in every reset method below.
return ((HeCoreCatchmentEngine)Structure.Catchment).IncompatibleInletIdResetter;
}
}

private HeCrossSectionAreaUpdater CrossSectionAreaUpdater { get; set; }

#region Row Changes
protected override void OnChangingRow(IRow row, IFogElement rowElement)
{
base.OnChangingRow(row, rowElement);
UpdatePipeTypeAndConnections(row, rowElement);
}

private void UpdatePipeTypeAndConnections(IRow row, IFogElement pipeElement)
{
// Only rows of the pipes element are handled, and only when the row exposes per-field changes
// through IRowChanges.
if (pipeElement.InternalName != StructureConstants.Pipes.ELEMENT_NAME)
{
return;
}
var rowChanges = row as IRowChanges;
if (rowChanges == null)
{
return;
}
int typeIndex = pipeElement.Fields.FindESRIIndex(StructureConstants.Pipes.TYPE);
if (rowChanges.get_ValueChanged(typeIndex))
{
string pipeId = pipeElement.GetRowValue<string>(row, StructureConstants.Pipes.PIPE_ID);
HeSewerType? pipeSewerType = pipeElement.GetNullableRowValue<HeSewerType>(row, StructureConstants.Pipes.TYPE);
// A pipe without an ID is skipped; a null sewer type is passed through unchanged.
if (!string.IsNullOrEmpty(pipeId))
{
ResetIncompatibleConnections(pipeId, pipeSewerType);
}
}
}
#endregion

#region Specific Functions
public void ResetInletIdsForAreas(IEnumerable<string> inletIds)
{
IncompatibleInletIdResetter.ResetInletIdsForAreas(inletIds);
}

private void ResetIncompatibleConnections(string pipeId, HeSewerType? pipeSewerType)
{
IncompatibleInletIdResetter.ResetIncompatibleConnections(pipeId, pipeSewerType);
}

public void ResetMultiplePipeConnectionsAndAreaInletIds(IDictionary<string, HeSewerType?> pipeSewerTypesById, HeConnectionTableRowCollection conTableRows)
{
IncompatibleInletIdResetter.ResetIncompatibleConnections(pipeSewerTypesById);
}
#endregion

#region CalculationOnChange
protected override void OnCreatingRow(IRowBuffer rowBuffer, IFogElement rowElement)
{
base.OnCreatingRow(rowBuffer, rowElement);
UpdatePipeDependentObjects(rowBuffer, rowElement.ESRITable);
}

private void UpdatePipeDependentObjects(IRowBuffer rowBuffer, ITable table)
{
var fc = table as IFeatureClass;
if (fc == null)
{
return;
}
// Selects pipe-group elements whose feature class is the table of the new row, excluding site
// layers and elements that are not feature classes.
var pipeElements = this.Structure.Elements.Cast<IFogElement>().Where(element =>
element.IsFeatureClass
&& !element.IsSiteLayer
&& element.FogObjectGroup != null
&& GdbUtils.Equals(fc, element.ESRIFeatureClass)
&& element.FogObjectGroup.ParentGroupName == StructureConstants.Pipes.ELEMENT_NAME);
foreach (var pipeElement in pipeElements)
{
// The new row's ID picks an already-requested object of that group. Its parent object receives the
// structure type this updater reports for the element and is then stored.
string currentId = (string)GdbUtils.GetRowValue(rowBuffer, pipeElement.Fields.IDField.ESRIIndex);
if (string.IsNullOrEmpty(currentId))
{
continue;
}
var requestedObject = pipeElement.FogObjectGroup.FindObjectAmongAlreadyRequested(currentId);
if (requestedObject == null)
{
continue;
}
var parentObject = requestedObject.Parent;
if (parentObject == null)
{
continue;
}
var structureType = GetStructureTypeForElement(pipeElement);
parentObject.SetValue(HeStructureConstants.Pipes.STRUCTURE_TYPE, (short)structureType);
parentObject.Store();
// For any structure type other than Pipe, the parent's connection point is deleted and every
// connection-table row pointing to it is set to unassigned.
if (structureType != HePipeStructureType.Pipe)
{
var connectionPointsElem = this.Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
var connectionPt = connectionPointsElem.FogObjectGroup.FindObjectAmongAlreadyRequested(parentObject.ID);
if (connectionPt == null)
{
break;
}
connectionPt.DeleteObject();
connectionPt.Store();
string idFieldName = this.Structure[StructureConstants.ConnectionTable.ELEMENT_NAME]
.Fields.FindESRIName(StructureConstants.ConnectionTable.CONNECTION_POINT_ID);
// Single quotes in the ID are doubled for the SQL literal, so an ID A'1 becomes 'A''1'; a null ID
// matches the empty string.
string filter = string.Format("{0}='{1}'", idFieldName, (parentObject.ID ?? string.Empty).Replace("'", "''"));
IFogConnectionRowDataset fogConDataset = Structure.Catchment.GetConnectionRowDataset();
var session = fogConDataset.EditConnections(filter);
foreach (var conRow in session.Connections)
{
conRow.Assigned = false;
}
session.SaveChanges();
}
// The loop stops after the first element that reaches this point, or earlier when no connection
// point is found, so at most one parent is updated per created row.
break;
}
}
#endregion

#region CalculationOnSessionSave
/// <summary>
/// The base's pipe length rule is replaced by one that calculates the HE pipe attributes below
/// (length and cross-section area) when the rule applies.
/// </summary>
protected override UpdatePipeLengthRule CreatePipeLengthRule()
{
// The lambda ignores the element and the calculate-length flag; CalculatePipeAttributes decides
// from the buffer alone.
return new PipeAttributesRule((pipeRowBuffer, element, calculateLength) => CalculatePipeAttributes(pipeRowBuffer));
}

protected virtual void CalculatePipeAttributes(IRowBuffer pipeRowBuffer)
{
var pipeElem = Structure[StructureConstants.Pipes.ELEMENT_NAME];
// Length is recalculated only when the shape changed; cross-section area only for buffers that are
// not features or whose OID is -1.
if (pipeRowBuffer is IFeatureChanges && ((IFeatureChanges)pipeRowBuffer).ShapeChanged)
{
UpdatePipeLength(pipeRowBuffer, pipeElem);
}
if (!(pipeRowBuffer is IFeature) || ((IFeature)pipeRowBuffer).OID == -1)
{
UpdateCrossSectionArea(pipeRowBuffer, pipeElem);
}
}

private void UpdatePipeLength(IRowBuffer pipeRowBuffer, IFogElement pipeElement)
{
int lenIndex = pipeElement.Fields.FindESRIIndex(StructureConstants.Pipes.LENGTH);
// A length edited in the same change is kept rather than overwritten by the geometric length.
if (((IRowChanges)pipeRowBuffer).get_ValueChanged(lenIndex))
{
return;
}
IFogObject pipeObj = null;
if (pipeRowBuffer is IFeature
&& ((IFeature)pipeRowBuffer).HasOID)
{
pipeObj = pipeElement.FogObjectGroup.FindObjectAmongAlreadyRequested(((IFeature)pipeRowBuffer).OID);
}
var pipePolyline = (IPolyline)GeometryUtils.CopyAndProject(((IFeatureBuffer)pipeRowBuffer).Shape,
this.Structure.CalculationSpatialReference);
// The shape is projected to the calculation spatial reference before measuring, then rounded to
// NetworkLevelPrecision decimals: 12.3456 with precision 2 gives 12.35.
double pipeLen = Math.Round(pipePolyline.Length, m_extension.Options.ProjectSettings.NetworkLevelPrecision);
if (pipeObj != null)
{
// The cached object, if one was already requested, gets the same value as the buffer so the two
// agree.
pipeObj.SetValue(StructureConstants.Pipes.LENGTH, pipeLen);
}
pipeElement.SetRowValue(pipeRowBuffer, StructureConstants.Pipes.LENGTH, pipeLen);
CommonUtils.ReleaseComObject(pipePolyline);
}

private void UpdateCrossSectionArea(IRowBuffer pipeRowBuffer, IFogElement pipeElement)
{
// The shared updater is reconfigured on every call with the pipe element and the current area
// calculator; an area already edited in this change is left as it is.
CrossSectionAreaUpdater.PipeElement = pipeElement;
CrossSectionAreaUpdater.AreaCalculator = m_areaCalculator;
int crossSectAreaIndex = pipeElement.Fields.FindESRIIndex(HeStructureConstants.Pipes.CROSS_SECTION_AREA);
if (!((IRowChanges)pipeRowBuffer).get_ValueChanged(crossSectAreaIndex))
{
CrossSectionAreaUpdater.UpdateCrossSectionArea(pipeRowBuffer);
}
}
#endregion

#region Before StopOperation
protected override void DoBeforeEditorStopOperation()
{
base.DoBeforeEditorStopOperation();
RemoveControlManholeReferenceForDeletedManholes();
}

private void RemoveControlManholeReferenceForDeletedManholes()
{
var deletedNames = ChangesRegistrator.DeletedNames;
var deletedManholeNames = deletedNames.GetAllFromGroup(Structure[StructureConstants.Manholes.ELEMENT_NAME]);
if (deletedManholeNames == null || !deletedManholeNames.Any())
{
return;
}
var deleteManholeIds = deletedManholeNames.Select(manholeName => manholeName.ID).ToList();
if (!deleteManholeIds.Any())
{
return;
}
var pumpElem = Structure[StructureConstants.Pumps.ELEMENT_NAME];
// Only the control-manhole field is fetched, and only for pumps whose control-manhole ID is among
// the deleted IDs. Each such pump has that field set to null and is written back through the
// update cursor.
string queryWhere = FogQueryConstructor.IdFieldInList(pumpElem,
HeStructureConstants.Pumps.CONTROL_MANHOLE_ID, deleteManholeIds);
var queryFilter = GdbUtils.CreateQueryFilter(
FOGCursor.MakeFieldsList(pumpElem, true, false, new[] { HeStructureConstants.Pumps.CONTROL_MANHOLE_ID }),
queryWhere);
using (var updateCursor = FOGCursor.MakeUpdateCursor(pumpElem.ESRIFeatureClass, queryFilter))
{
foreach (IRow row in updateCursor.Rows)
{
pumpElem.SetRowValue(row, HeStructureConstants.Pumps.CONTROL_MANHOLE_ID, null);
updateCursor.UpdateCurrent();
}
}
}
#endregion
}
}
