/*
 * Shared logic for area targets. It maps connection rows and assignments to an id only when they
 * belong to this element, and creates new assignments that are marked assigned and unlocked. It
 * also copies the source geometry into connection visualization rows.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment.Assignment.Manual;

namespace FOG.Project.DorneTia.Catchment.Assign.Manual.Targets
{
	/// <summary>
	/// Provides the handling of package functionality for Hystem-Extran sites and catchments.
	/// </summary>
	/// <remarks>
	/// Is overriden by catchment-variant and site-variant.
	/// </remarks>
	public abstract class HeRunoffSourceTargetClass : FogAssignTargetClass, IHeAssignableArea
	{
		public sealed override string GetIdFrom(IFogConnectionTableRow connectionRow)
		{
			// The catchment id is returned only for a visualization row whose AreaDatasetName
			// equals this element's DBName; any other row gives null.
			return connectionRow is HeConnectionVisualizationRow && ((HeConnectionVisualizationRow)connectionRow).AreaDatasetName ==
			       Element.DBName ? connectionRow.CatchmentID : null;
		}

		public override string GetIdFrom(IFogRunoffSourceAssignment assignment)
		{
			// Assignments are matched on the element's InternalName, whereas connection rows above
			// are matched on DBName.
			return assignment.SourceElementName == Element.InternalName ? assignment.SourceId : null;
		}

		public sealed override IFogRunoffSourceAssignment CreateNewAssignmentToInsert(IManualAssignmentSource source,
			IFogManualAssignmentNewTarget target)
		{
			// The new assignment joins the source id to this element's internal name and the
			// chosen target id.
			return new FogRunoffSourceAssignment(source.ID, Element.InternalName, target.TargetName.Id)
			{
				IsAssigned = true,
				IsLocked = false
			};
		}

		public sealed override IFogConnectionTableRowCollection FindAmong(IFogConnectionTableRowCollection rows, string id)
		{
			// An He row collection is searched by area id within this element's dataset; any other
			// collection is passed to the base search.
			return rows is HeConnectionTableRowCollection ? ((HeConnectionTableRowCollection)rows).FindItemsByAreaID(Element.DBName, id) : base.FindAmong(rows, id);
		}

		public void SetGeometry(IGeometry sourceGeometry, IGeometry targetGeometry, IFogConnectionTableRow row)
		{
			var visualizationRow = row as HeConnectionVisualizationRow;
			// Nothing changes unless a source geometry is given and the row is a visualization
			// row. The source is copied, while the target geometry is stored as it was passed in.
			if (sourceGeometry != null && visualizationRow != null)
			{
				visualizationRow.ConnectionPointGeometry = GeometryUtils.CreateCopy(sourceGeometry);
				visualizationRow.AreaGeometry = targetGeometry;
			}
		}
	}
}
