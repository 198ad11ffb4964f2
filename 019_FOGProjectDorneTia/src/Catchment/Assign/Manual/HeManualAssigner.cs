/*
 * Base for manual assigners, with helpers that gather source ids, grouped by dataset name, from
 * assignments whose status is Persisted or Venged. One helper takes every such assignment, and the
 * other only those that the subclass identifies as connections to a catchment.
 * BreakConnectionsOfOverlappedSiteData loads the geometries of the given catchment ids for each
 * dataset. It then asks the catchment engine to break the site connections inside those geometries
 * for each compatible, non-empty site layer.
 */
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Catchment.Assignment.Manual;

namespace FOG.Project.DorneTia.Catchment.Assign.Manual
{
	/// <summary>
	/// An assigner handles the configuration of static entities that may be targeted to receive a dynamic entity.
	/// </summary>
	/// <seealso cref="FogManualAssigner"/>
	public abstract class HeManualAssigner : FogManualAssigner
	{
		protected abstract bool IsConnectionToCatchment(IFogRunoffSourceAssignment connectionRow);

		protected abstract System.Collections.Generic.IEnumerable<IFogSiteLayer> GetSiteLayersCompatibleWithCatchments(IFogElement catchmentElement);

		protected HeCoreCatchmentEngine CatchmentEngine
		{
			// This is null when there is no Structure, and the cast throws if the structure's
			// catchment is not an HeCoreCatchmentEngine.
			get { return Structure == null ? null : (HeCoreCatchmentEngine)Structure.Catchment; }
		}

		protected void BreakConnectionsOfOverlappedSiteData(DatasetIdsCollection catchmentIdsByDataset)
		{
			// A null or empty collection does nothing.
			if (catchmentIdsByDataset == null || catchmentIdsByDataset.IsEmpty)
				return;

			foreach (var catchmentDatasetName in catchmentIdsByDataset.DatasetNames)
			{
				var element = Structure.GetElementByDatabaseName(catchmentDatasetName);
				// A dataset name that does not resolve to an element is skipped.
				if (element == null) continue;

				// The query reads only the listed ids from this element and asks for its id field.
				var filter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(element, true, true, element.Fields.IDFieldName),
				                                        FogQueryConstructor.IdFieldInList(element.Fields.IDField.ESRIName, catchmentIdsByDataset.GetDatasetIds(catchmentDatasetName)));

				var geometryBag = element.ESRIFeatureClass.GetGeometriesAsGeometryBag(filter);
				if (geometryBag == null || geometryBag.Count == 0)
					continue;

				var geometry = (IGeometry)geometryBag;
				// The spatial index is built once per dataset and then reused for every site layer
				// below.
				geometry.BuildSpatialIndex();

				var siteLayers = GetSiteLayersCompatibleWithCatchments(element);
				// A null layer list skips the whole dataset; null, element-less or empty layers
				// are skipped one by one.
				if (siteLayers == null)
					continue;

				foreach (var siteLayer in siteLayers)
					if (siteLayer != null && siteLayer.Element != null && !siteLayer.Element.IsEmpty)
						CatchmentEngine.BreakSiteConnections(siteLayer.Element, geometry);
			}
		}

		protected DatasetIdsCollection GetAllCatchmentIdsInvolved()
		{
			var datasetIdsCollection = new DatasetIdsCollection();
			// Only assignments with status Persisted or Venged are counted, and of those only the
			// ones the subclass accepts as catchment connections.
			foreach (var assignment in AssignmentDomain.AssignmentCollection
			                                           .Where(asgn => asgn.Status == FogRowStatuses.Persisted || asgn.Status == FogRowStatuses.Venged)
			                                           .Where(IsConnectionToCatchment))
				datasetIdsCollection.Add(assignment.SourceElementName, assignment.SourceId);

			return datasetIdsCollection;
		}

		protected DatasetIdsCollection GetAllRunoffSourceIdsInvolved()
		{
			var datasetIdsCollection = new DatasetIdsCollection();
			// The status filter is the same, but there is no check for catchment connections, so
			// every Persisted or Venged source is included.
			foreach (var assignment in AssignmentDomain.AssignmentCollection
			                                           .Where(asgn => asgn.Status == FogRowStatuses.Persisted || asgn.Status == FogRowStatuses.Venged))
				datasetIdsCollection.Add(assignment.SourceElementName, assignment.SourceId);

			return datasetIdsCollection;
		}
	}
}
