/*
 * Decides which pipe and which demand node a single consumer feature's demand goes to. A caller
 * sets Context, which carries the elements, spatial indexes, spatial references and defaults. It
 * then calls Assign and reads AllocatedPipeId and AllocatedNodeId. Assign takes the allocation
 * method and snapping radius from the global settings or from the consumer's own fields, scales
 * the radius, and dispatches to one of three strategies. These are: nearest demand node within the
 * radius; nearest pipe, then its nearest end manhole that exists as a demand node; or a pipe named
 * by the consumer, then its nearer end node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Utilities;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.Catchment.Allocation
{
	/// <summary>
	/// Allocates a single consumer feature to a pipe and a demand node
	/// </summary>
	internal class EpanetSingleDemandAllocator
	{
		/// <summary>
		/// Supplies every input the allocator reads; it must be set before Assign, since each
		/// private property below dereferences it.
		/// </summary>
		public EpanetSingleAssignmentContext Context
		{
			get;
			set;
		}

		private IFogElement ConsumerElement
		{
			get { return Context.ConsumerElement; }
		}

		private IFogElement PipeElement
		{
			get { return Context.PipeElement; }
		}

		private IFogElement DemandNodeElement
		{
			get { return Context.DemandNodeElement; }
		}

		private DirectAllocationParameters GlobalSettings
		{
			get { return Context.GlobalSettings; }
		}

		private ISpatialReference DistanceSpatialReference
		{
			get { return Context.DistanceSpatialReference; }
		}

		private FogSpatialIndexQuery DemandNodeIndexQuery
		{
			get { return Context.DemandNodeIndexQuery; }
		}

		private FogSpatialIndexQuery PipeIndexQuery
		{
			get { return Context.PipeIndexQuery; }
		}

		private double DefaultSnappingRadius
		{
			get { return Context.DefaultSnappingRadius; }
		}

		private double UnitToMeterRatio
		{
			get { return Context.UnitToMeterRatio; }
		}

		/// <summary>
		/// Calculated ID of the allocated pipe's based on the rules (some user defined)
		/// </summary>
		public string AllocatedPipeId { get; private set; }

		/// <summary>
		/// Calculated ID of the allocated node's based on the rules (some user defined)
		/// </summary>
		public string AllocatedNodeId { get; private set; }

		/// <summary>
		/// Allocates the consumer feature to a pipe and a demand node
		/// </summary>
		/// <param name="consumerFeature">Feature describing the end user</param>
		public void Assign(IFeature consumerFeature)
		{
			// A null DEMAND_BOUNDARY counts as false. Only when it is true is the consumer's
			// DEMAND_ZONE_ID kept, and SnapToPipeThenToNode then considers only pipes in that
			// zone.
			var boundsWith = ConsumerElement.GetNullableRowValue<bool>(consumerFeature, EpanetStructureConstants.Consumer.DEMAND_BOUNDARY)
				?? false;
			var withinCatchmentId = boundsWith
				? ConsumerElement.GetRowValue<string>(consumerFeature, EpanetStructureConstants.Consumer.DEMAND_ZONE_ID)
				: null;

			// Results are reset so a reused instance never reports a previous consumer's
			// allocation; an early return below leaves both as empty strings.
			AllocatedPipeId = string.Empty;
			AllocatedNodeId = string.Empty;

			DemandNodeAllocationMethod allocationMethod;
			double snappingRadius;

			// Global settings override the per-feature values and are also written back into the
			// consumer's ALLOCATION_METHOD and SNAPPING_RADIUS fields, so the feature records what
			// was applied.
			if (GlobalSettings != null)
			{
				ConsumerElement.SetRowValue(consumerFeature, EpanetStructureConstants.Consumer.ALLOCATION_METHOD, GlobalSettings.Method);
				ConsumerElement.SetRowValue(consumerFeature, EpanetStructureConstants.Consumer.SNAPPING_RADIUS, GlobalSettings.SnappingRadius);
				allocationMethod = GlobalSettings.Method;
				snappingRadius = GlobalSettings.SnappingRadius;
			}
			else
			{
				// Without global settings, a missing method falls back to SnapToPipeThenToNode and
				// a missing radius to DefaultSnappingRadius.
				allocationMethod = ConsumerElement.GetNullableRowValue<DemandNodeAllocationMethod>
				                   (consumerFeature, EpanetStructureConstants.Consumer.ALLOCATION_METHOD)
				                   ?? DemandNodeAllocationMethod.SnapToPipeThenToNode;
				snappingRadius = ConsumerElement.GetNullableRowValue<double>
				                 (consumerFeature, EpanetStructureConstants.Consumer.SNAPPING_RADIUS)
				                 ?? DefaultSnappingRadius;
			}

			// one is using PIPE_ID in this case, snapping can be nan
			if (allocationMethod != DemandNodeAllocationMethod.UserSelectedPipe &&
				double.IsNaN(snappingRadius))
				return;

			// The strategies reproject this geometry in place, which is why ShapeCopy is used
			// rather than the feature's Shape.
			var shapeCopy = consumerFeature.ShapeCopy;

			if (!shapeCopy.IsNullOrEmpty())
			{
				// The radius is scaled once before any distance test, e.g. a radius of 5 with a
				// ratio of 2 becomes 10, and is then compared with distances measured in
				// DistanceSpatialReference.
				snappingRadius *= UnitToMeterRatio;

				// A method value that matches no case leaves both IDs empty.
				switch (allocationMethod)
				{
					case DemandNodeAllocationMethod.SnapToPipeThenToNode:
						SnapToPipeThenToNode(withinCatchmentId, snappingRadius, shapeCopy);
						break;
					case DemandNodeAllocationMethod.SnapToNode:
						SnapToNode(snappingRadius, shapeCopy);
						break;
					case DemandNodeAllocationMethod.UserSelectedPipe:
						// For UserSelectedPipe the pipe comes straight from the consumer's PIPE_ID
						// field, and the snapping radius is not used.
						AllocatedPipeId = ConsumerElement.GetRowValue<string>(consumerFeature, EpanetStructureConstants.Consumer.PIPE_ID);
						SnapViaSelectedPipe(shapeCopy);
						break;
				}
			}

			shapeCopy.ReleaseComObject();

			// SnapToPipeThenToNode and SnapViaSelectedPipe can leave null when no node qualifies;
			// callers receive an empty string instead. AllocatedPipeId gets no such replacement.
			if (AllocatedNodeId == null)
				AllocatedNodeId = string.Empty;
		}

		/// <summary>
		/// Picks the closest demand node whose distance does not exceed snappingRadius. With no
		/// spatial index, no candidates or none inside the radius, the node ID stays empty.
		/// </summary>
		private void SnapToNode(double snappingRadius, IGeometry shapeCopy)
		{
			if (DemandNodeIndexQuery == null)
				return;

			// The index query runs in the demand node layer's reference, so the consumer point is
			// projected there first.
			GeometryUtils.Project(shapeCopy, DemandNodeElement.ESRISpatialReference);
			double distance;
			IFeatureCursor enabledNodes = DemandNodeIndexQuery.GetClosestFeatures(shapeCopy, out distance);
			// The closest nodes are measured in DistanceSpatialReference, as SnapToPipeThenToNode
			// measures; beyond the radius no node is assigned.
			GeometryUtils.Project(shapeCopy, DistanceSpatialReference);
			if (enabledNodes != null)
			{
				// Keyed by distance so Keys[0] is the nearest. Two nodes at exactly the same
				// distance share a key, and the later one read replaces the earlier.
				var foundFIDs = new SortedList<double, string>();
				using (var searchCursor = FOGCursor.MakeSearchCursor(enabledNodes))
				{
					foreach (IFeature feature in searchCursor.Features)
					{
						var dist = GeometryUtils.GetDistanceBetweenTwoPoints((IPoint)shapeCopy, (IPoint)GeometryUtils.CopyAndProject(feature.Shape, DistanceSpatialReference));
						var fid = (string)GdbUtils.GetRowValue(feature, DemandNodeElement.Fields.FaceIDField.ESRIIndex);
						if (dist <= snappingRadius)
							foundFIDs[dist] = fid;
					}
				}
				if (foundFIDs.Count > 0)
					AllocatedNodeId = foundFIDs[foundFIDs.Keys[0]];
			}
		}

		/// <summary>
		/// Builds a circle of snappingRadius around the consumer and collects the pipes crossing
		/// it. It ranks those pipes by distance to the consumer, then ranks each pipe's end
		/// manholes by their straight distance from the pipe's nearest point. The first manhole ID
		/// that exists in the demand node table supplies both the node and the pipe.
		/// </summary>
		private void SnapToPipeThenToNode(string withinCatchmentId, double snappingRadius, IGeometry shapeCopy)
		{
			GeometryUtils.Project(shapeCopy, DistanceSpatialReference);
			// The circle is densified to segments no longer than π·r/360, about 720 per
			// circumference; for r = 10 each segment is at most about 0.087 long, so the polygon
			// stays close to a circle when projected into the pipe layer's reference.
			var snappingCircle = GeometryUtils.CreateCirclePolygon((IPoint)shapeCopy, snappingRadius);
			((IPolycurve)snappingCircle).Densify(Math.PI * snappingRadius / 360.0, -1);
			GeometryUtils.BuildSpatialIndex(snappingCircle);
			if (PipeIndexQuery != null)
			{
				var pipeOverlappingFilterShape = GeometryUtils
					.CopyAndProject(snappingCircle, PipeElement.ESRISpatialReference);
				// Outer key is the distance from consumer to pipe; inner key is the distance from
				// the pipe's nearest point to one of its ends. Each list holds a pipe ID at index
				// 0 followed by manhole IDs at that end distance.
				var nearestPipes = new SortedDictionary<double, SortedDictionary<double, List<string>>>();
				using (var searchCursor = FOGCursor.MakeSearchCursor(PipeIndexQuery.GetIntersectingFeatures(pipeOverlappingFilterShape)))
				{
					foreach (IFeature feature in searchCursor.Features)
					{
						// With a zone restriction, pipes whose DEMAND_ZONE differs, ignoring case,
						// are skipped.
						if (!string.IsNullOrEmpty(withinCatchmentId))
						{
							var belongingId = PipeElement.GetRowValue<string>(feature, EpanetStructureConstants.Pipes.DEMAND_ZONE);
							if (!string.Equals(belongingId, withinCatchmentId, StringComparison.CurrentCultureIgnoreCase))
							{
								continue;
							}
						}

						var pointNormalization = (IPoint) shapeCopy;

						// Pipe geometry is projected into the consumer point's reference so its
						// distances are comparable with the radius; empty results are released and
						// skipped.
						var normalized = GeometryUtils.Project(feature.ShapeCopy, pointNormalization.SpatialReference);
						if (normalized.IsNullOrEmpty())
						{
							normalized.ReleaseComObject();
							continue;
						}
						var pipeId = PipeElement.GetRowValue<string>(feature, StructureConstants.Pipes.PIPE_ID);
						var point = ((IProximityOperator)normalized).ReturnNearestPoint(pointNormalization, esriSegmentExtension.esriNoExtension);
						var dist = ((IProximityOperator)normalized).ReturnDistance(pointNormalization);
						if (!double.IsNaN(dist))
						{
							SortedDictionary<double, List<string>> junctions;
							// Pipes at equal distance from the consumer share one inner
							// dictionary.
							if (!nearestPipes.TryGetValue(dist, out junctions))
								nearestPipes[dist] = junctions = new SortedDictionary<double, List<string>>();

							var normPipeGeo = (IPolyline) (normalized);
							var fromPoint = normPipeGeo.FromPoint;
							var manIdFrom = PipeElement.GetRowValue<string>(feature, StructureConstants.Pipes.FROM_MANHOLE_ID);
							var distFrom = fromPoint.GetDistanceBetweenTwoPoints(point);
							if (manIdFrom != null)
							{
								List<string> manholes;
								if (!junctions.TryGetValue(distFrom, out manholes))
								{
									// Index 0 holds the pipe ID of whichever pipe first created
									// the entry; later manholes with the same key are appended
									// after it.
									junctions[distFrom] = manholes = new List<string>();
									manholes.Add(pipeId);
								}
								manholes.Add(manIdFrom);
							}

							var toPoint = normPipeGeo.ToPoint;
							var manIdTo = PipeElement.GetRowValue<string>(feature, StructureConstants.Pipes.TO_MANHOLE_ID);
							var distTo = toPoint.GetDistanceBetweenTwoPoints(point);
							if (manIdTo != null)
							{
								List<string> manholes;
								if (!junctions.TryGetValue(distTo, out manholes))
								{
									junctions[distTo] = manholes = new List<string>();
									manholes.Add(pipeId);
								}
								manholes.Add(manIdTo);
							}
						}
						normalized.ReleaseComObject();
					}
				}
				string nodeId = null;
				string pipe = null;
				// Candidate manholes are confirmed by counting demand node rows whose
				// CONNECTION_POINT_ID equals the ID; one filter object is reused with a new where
				// clause per candidate.
				var connectionPointField = DemandNodeElement.Fields[StructureConstants.ConnectionPoints.CONNECTION_POINT_ID];
				var whereFormat = connectionPointField.ESRIName + "='{0}'";
				var filter = GdbUtils.CreateQueryFilter(
					FOGCursor.MakeFieldsList(new[] { DemandNodeElement.Fields.OIDFieldName, connectionPointField.ESRIName }),
					string.Empty);
				// Iteration follows sorted keys. For example, take pipe A at 3 with its from end
				// at 2 and its to end at 8, and pipe B at 5: A's from manhole is tried first, then
				// A's to manhole, then B's ends. The first match ends all three loops.
				foreach (var junctionMap in nearestPipes)
				{
					foreach (var manholes in junctionMap.Value)
					{
						// Starts at 1 because index 0 is the pipe ID.
						for (var i = 1; i < manholes.Value.Count; i++)
						{
							var id = manholes.Value[i];
							// Single quotes are doubled so the ID forms a valid SQL string
							// literal.
							filter.WhereClause = string.Format(whereFormat, id.Replace("'", "''"));
							var found = GdbUtils
									.GetRowCount(DemandNodeElement.ESRITable, filter);
							if (found > 0)
							{
								// id is properly found
								pipe = manholes.Value[0];
								nodeId = id;
								if (nodeId != null && pipe != null)
									break;
							}
						}
						if (nodeId != null && pipe != null)
							break;
					}
					if (nodeId != null && pipe != null)
						break;
				}
				filter.ReleaseComObject();
				// When no candidate matched, both results become null here; without a pipe index
				// this block is skipped and Assign's empty strings remain.
				AllocatedPipeId = pipe;
				AllocatedNodeId = nodeId;
				pipeOverlappingFilterShape.ReleaseComObject();
			}
			snappingCircle.ReleaseComObject();
		}

		/// <summary>
		/// Uses the pipe already stored in AllocatedPipeId, searching only pipes with TYPE null or
		/// 1 and a non-null, non-zero DEMAND_ALLOWED. It takes the point on that pipe nearest the
		/// consumer. It then picks whichever of the pipe's from/to manholes, found as demand nodes,
		/// lies nearer that point.
		/// </summary>
		private void SnapViaSelectedPipe(IGeometry shapeCopy)
		{
			if (string.IsNullOrEmpty(AllocatedPipeId) ||
				shapeCopy.IsNullOrEmpty())
				return;

			IPoint nearestPoint = null;
			string from = null;
			string to = null;
			var idFieldName = PipeElement.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID);
			var pipeTypeFieldName = PipeElement.Fields.FindESRIName(StructureConstants.Pipes.TYPE);
			var demandAllowedFieldName = PipeElement.Fields.FindESRIName(EpanetStructureConstants.Pipes.DEMAND_ALLOWED);

			// The consumer is projected to the pipe layer's reference because the nearest point is
			// taken on the pipe's stored shape.
			GeometryUtils.Project(shapeCopy, PipeElement.ESRISpatialReference);

			const string filterWhere = @"({0} IS NULL OR {0}=1) AND ({1} IS NOT NULL AND {1}<>0) AND ({2}='{3}')";

			var filter = GdbUtils.CreateQueryFilter(string.Empty,
													string.Format(filterWhere, pipeTypeFieldName, demandAllowedFieldName,
																  idFieldName, AllocatedPipeId.Replace("'", "''")));
			// Only the first matching pipe row is read.
			using (var continuous = FOGCursor.MakeSearchCursor(PipeElement.ESRIFeatureClass, filter, true))
			{
				if (continuous.GetNext())
				{
					var proximity = (IProximityOperator)continuous.CurrentFeature.Shape;
					nearestPoint = proximity.ReturnNearestPoint((IPoint)shapeCopy, esriSegmentExtension.esriNoExtension);
					from = PipeElement.GetRowValue<string>(continuous.CurrentFeature, StructureConstants.Pipes.FROM_MANHOLE_ID);
					to = PipeElement.GetRowValue<string>(continuous.CurrentFeature, StructureConstants.Pipes.TO_MANHOLE_ID);
				}
			}

			filter.ReleaseComObject();

			// No matching pipe, or a pipe with neither end ID, leaves AllocatedNodeId as Assign
			// set it.
			if (nearestPoint == null ||
				(from == null && to == null))
				return;

			// Sorted by distance. Ends at equal distance share a list with the from end first, so
			// the from end wins ties; an end with no demand node row is not added.
			IDictionary<double, List<string>> nearestNodes = new SortedDictionary<double, List<string>>();

			IQueryFilter junctionFilter;

			foreach (var junctionId in new[] { from, to })
			{
				junctionFilter = GdbUtils.CreateQueryFilter(
							string.Empty, FogQueryConstructor.FieldEquals(DemandNodeElement,
							StructureConstants.ConnectionPoints.CONNECTION_POINT_ID, junctionId));
				using (var continuous =
								FOGCursor.MakeSearchCursor(DemandNodeElement.ESRIFeatureClass, junctionFilter, true))
				{
					if (continuous.GetNext())
					{
						// The node shape is projected into the pipe feature class's reference to
						// match nearestPoint.
						var shapeSys = GeometryUtils.Project(continuous.CurrentFeature.ShapeCopy, PipeElement.ESRIFeatureClass);
						var dist = ((IPoint)shapeSys).GetDistanceBetweenTwoPoints(nearestPoint);
						List<string> junctions;
						if (!nearestNodes.TryGetValue(dist, out junctions))
							nearestNodes[dist] = junctions = new List<string>();

						junctions.Add(junctionId);

						shapeSys.ReleaseComObject();
					}
				}
				junctionFilter.ReleaseComObject();
			}


			string nodeId = null;

			// Takes the first non-null ID in distance order; if no end was found the result is
			// null, which Assign turns into an empty string.
			foreach (var junctions in nearestNodes)
			{
				foreach (var junction in junctions.Value)
				{
					nodeId = junction;
					if (nodeId != null)
						break;
				}
				if (nodeId != null)
					break;
			}

			AllocatedNodeId = nodeId;
		}
	}
}
