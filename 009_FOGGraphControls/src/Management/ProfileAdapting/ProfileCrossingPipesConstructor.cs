using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Controls;
using FOG.GraphControls.ConstructPrimitive;
using FOG.Interfaces;

namespace FOG.GraphControls.Management.ProfileAdapting
{
	/// <summary>
	/// Prepares the crossing pipes data and calculates the correct crossing point for every crossing pipe object
	/// </summary>
	internal class ProfileCrossingPipesConstructor
	{
		private class SimplifiedCrossingPipe
		{
			public SimplifiedCrossingPipe(string id)
			{ 
					Id = id; 
			}
		
			public string Id { get; set; }
			public string FromManholeId { get; set; }
			public string ToManholeId { get; set; }
		}

		private static readonly string PIPE_ID = StructureConstants.Pipes.PIPE_ID;
		private static readonly string FROM_MANHOLE_ID = StructureConstants.Pipes.FROM_MANHOLE_ID;
		private static readonly string TO_MANHOLE_ID = StructureConstants.Pipes.TO_MANHOLE_ID;

		private IFogElement m_nodeElement;
		private IFogElement m_pipeElement;
		private IDictionary<string, IPoint> m_cachedManholeGeometries;

		#region public properties

		public ILongitudinalProfileDataset ProfileDatasetObject { get; set; }
 
		public IPath ProfilePath { get; set; }

		public IFogStructure Structure { get; set; }

		public ILongitudinalProfileElementsUpdater ProfileElementsUpdater { get; set; }

		public ISpatialReference CurrentMapSpatialReference { get; set; }

		#endregion

		#region public methods

		public void UpdateCrossingPipes(IPath profilePathInProjectSR)
		{
			m_pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
			m_nodeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];

			// We recalculate all the crossing pipes based on the new manhole location.
			ProfileDatasetObject.CrossingPipes.Clear();

			try
			{
				// Step 1: Find pipe IDs connected to profile manholes 
				//         If the IDs are already found, they won't be used afterwards anymore
				CollectPipesLinkedToProfileManholes();

				// Step 2: Collect crossing pipes to generate by intersection computation
				// The profilePathInProjectSR has already been re-projected to project SR by PathReconstructor before being sent as a parameter.
				IGeometryCollection crossingGeometry = new PolylineClass {SpatialReference = profilePathInProjectSR.SpatialReference};
				crossingGeometry.AddGeometry(profilePathInProjectSR, ref GeometryUtils.Missing, ref GeometryUtils.Missing);

				// The ProfilePath's sr might be different from the profilePathInProjectSR's
				// Just to make sure that the below algorithm works with geometry in the ProfilePath's sr,
				// we use a copied version of the profile path in the ProfilePath's sr
				IGeometryCollection crossingPath = new PolylineClass {SpatialReference = ProfilePath.SpatialReference};
				IPath profilePath = GeometryUtils.CreateCopy(ProfilePath);
				crossingPath.AddGeometry(profilePath, ref GeometryUtils.Missing, ref GeometryUtils.Missing);
				
				IList<SimplifiedCrossingPipe> simplifiedCrossingPipes = CollectIntersectingPipes((IGeometry) crossingGeometry);

				m_cachedManholeGeometries = CacheManholeGeometries(simplifiedCrossingPipes);

				// A pipe can come back from the search more than once, so the ids are made
				// distinct before the geometries are read again.
				List<string> yetAddingPipeIds = simplifiedCrossingPipes.Select(pipe => pipe.Id).Distinct().ToList();

				ConstructCrossingPipes(yetAddingPipeIds, (IPolyline) crossingPath);

				// The cache is only cleared on success; after an exception it keeps its content
				// until the next run replaces it.
				m_cachedManholeGeometries.Clear();
			}
			catch (ProfileDatasetConstructionException ex)
			{
				// Both catch blocks wrap the error in the same cross-pipe message and keep the
				// original as the inner exception.
				throw new ProfileDatasetConstructionException(Common.Properties.Resources.ERROR_PROFILE_CONVERTER_CROSS_PIPE, ex);
			}
			catch (Exception ex)
			{
				throw new Exception(Common.Properties.Resources.ERROR_PROFILE_CONVERTER_CROSS_PIPE, ex);
			}
		}
		
		private IList<SimplifiedCrossingPipe> CollectIntersectingPipes(IGeometry crossingGeometry)
		{
			IList<SimplifiedCrossingPipe> rawCrossingPipes = new List<SimplifiedCrossingPipe>();

			string yetAddingPipeIds = ProfileDatasetObject.GetPipeIdsAsString();

			// Pipes already in the profile are left out of the spatial search, so only foreign
			// pipes become crossing pipes; an empty id list means no filter.
			string queryWhereClause = yetAddingPipeIds.Length == 0
				                          ? string.Empty
				                          : string.Format("NOT {0} IN ({1})", m_pipeElement.Fields.FindESRIName(PIPE_ID), yetAddingPipeIds);

			// Buffer the geometry by the tolerance
			IGeometry searchGeometry = GeometryUtils.MakeFogToleranceBuffer(crossingGeometry);
			
			// Retrieve the ESRI featurelayer of pipes
			IFeatureClass esriPipeFeatureClass = m_pipeElement.ESRIFeatureClass;

			// Setup query and spatial filter
			ISpatialFilter spatialFilter = GdbUtils.CreateSpatialFilter(FOGCursor.MakeFieldsList(m_pipeElement, true, true, new[] {PIPE_ID, FROM_MANHOLE_ID, TO_MANHOLE_ID}),
			                                                            queryWhereClause, searchGeometry, esriPipeFeatureClass.ShapeFieldName,
			                                                            esriSpatialRelEnum.esriSpatialRelIntersects);

			// Select only the pipes that interfere with this gemoetry using the spatial filter
			// Query segment collection
			using (FOGCursor pipeCrossingFeatureCursor = FOGCursor.MakeSearchCursor(esriPipeFeatureClass, spatialFilter, true))
			{
				foreach (IFeature pipeRow in pipeCrossingFeatureCursor.Features)
				{
					string pipeId = m_pipeElement.GetRowValue<string>(pipeRow, PIPE_ID);
					string fromManholeId = m_pipeElement.GetRowValue<string>(pipeRow, FROM_MANHOLE_ID);
					string toManholeId = m_pipeElement.GetRowValue<string>(pipeRow, TO_MANHOLE_ID);
					
					rawCrossingPipes.Add(new SimplifiedCrossingPipe(pipeId)
					             {
						             FromManholeId = fromManholeId,
						             ToManholeId = toManholeId
					             });
				}
			}
			return rawCrossingPipes;
		}
		
		private IDictionary<string, IPoint> CacheManholeGeometries(IEnumerable<SimplifiedCrossingPipe> pipes)
		{
			IDictionary<string, IPoint> manholeGeometryDictionary = new Dictionary<string, IPoint>();
			// The sequence is turned into a list once so it is not enumerated twice by Any and
			// SelectMany.
			pipes = pipes.ToList();
			if (!pipes.Any())
			{
				return manholeGeometryDictionary;
			}

			IEnumerable<string> manholeIds = pipes.SelectMany(pipe => new[] { pipe.FromManholeId, pipe.ToManholeId }).Distinct().ToList();
			IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
				FOGCursor.MakeFieldsList(m_nodeElement, true, true, StructureConstants.Manholes.MANHOLE_ID),
				FogQueryConstructor.IdFieldInList(
					m_nodeElement,
					StructureConstants.Manholes.MANHOLE_ID,
					manholeIds));

			ISpatialReference currentMapSR = this.ProfilePath.SpatialReference;

			using (FOGCursor manholeCursor = FOGCursor.MakeSearchCursor(m_nodeElement.ESRIFeatureClass, queryFilter, true))
			{
				foreach (IFeature manholeRow in manholeCursor.Features)
				{
					if (!GeometryUtils.IsNullOrEmpty(manholeRow.Shape))
					{
						string manholeId = m_nodeElement.GetRowValue<string>(manholeRow, StructureConstants.Manholes.MANHOLE_ID);
						if (!string.IsNullOrEmpty(manholeId))
						{
							// Manhole points are projected into the profile path's reference, the
							// same one ConvertCrossingPipeFeature projects pipes into before it
							// checks direction.
							manholeGeometryDictionary[manholeId] = GeometryUtils.CopyAndProject(manholeRow.ShapeCopy as IPoint, currentMapSR);
						}
					}
				}
			}

			return manholeGeometryDictionary;
		}

		private void ConstructCrossingPipes(IEnumerable<string> pipeIds, IPolyline crossingPath)
		{
			pipeIds = pipeIds.ToList();
			if (pipeIds.Any())
			{
				// Setup new query 
				IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty,
				                                                      FogQueryConstructor.IdFieldInList(m_pipeElement, PIPE_ID, pipeIds));

				// Retrieve the ESRI featurelayer of pipes
				IFeatureClass esriPipeFeatureClass = m_pipeElement.ESRIFeatureClass;

				// Select only the pipes with IDs in the enumeration for Geometry 
				using (FOGCursor pipeCrossingFeatureCursor = FOGCursor.MakeSearchCursor(esriPipeFeatureClass, queryFilter, true))
				{
					double proximityTolerance = GeometryUtils.GetFogTolerance(ProfilePath.SpatialReference);
					foreach (IFeature pipeFeature in pipeCrossingFeatureCursor.Features)
					{
						IList<IPoint> crossingPoints = GenerateCrossingPoints(pipeFeature.ShapeCopy as IPolyline, crossingPath,
						                                                      proximityTolerance);
						for (int n = 0; n < crossingPoints.Count; n++)
						{
							IEnumerable<ICrossingPipeObject> newCrossingPipeObjects =
								ConvertCrossingPipeFeature(pipeFeature, crossingPoints[n], proximityTolerance);
							ProfileDatasetObject.CrossingPipes.AddRange(newCrossingPipeObjects);
						}
					}
				}
			}

			// This runs even when there are no pipes, so the updater always sees the cleared list.
			ProfileElementsUpdater.UpdateCrossingPipeSystem(ProfileDatasetObject);
		}

		#endregion

		/// <summary>
		/// Collects the information regarding angles from and to pipes.
		/// </summary>
		private void CollectPipesLinkedToProfileManholes()
		{
			var manholePidMap = new Dictionary<string, PipeInManholeArray>();
			var manholeGeometryMap = new Dictionary<string, IPoint>();
			foreach (IManholeObject fogManholeObject in ProfileDatasetObject.Manholes)
			{
				// A manhole that appears more than once in the profile gets only one angle array,
				// keyed by its ID, which is then copied to every occurrence below.
				if (!manholePidMap.ContainsKey(fogManholeObject.ID))
				{
					manholePidMap[fogManholeObject.ID] = new PipeInManholeArray(fogManholeObject);
					manholeGeometryMap[fogManholeObject.ID] = (IPoint) fogManholeObject.AssociatedGeometry;
				}
			}

			string manholeIds = ProfileDatasetObject.GetManholeIdsAsString();
			string pipeIds = ProfileDatasetObject.GetPipeIdsAsString();
			string queryWhereClause = string.Empty;
			if (manholeIds.Length > 0)
			{
				queryWhereClause = string.Format(
					"(({0} IN ({2})) OR ({1} IN ({2})))", m_pipeElement.Fields.FindESRIName(FROM_MANHOLE_ID),
					m_pipeElement.Fields.FindESRIName(TO_MANHOLE_ID), manholeIds);
				// The pipe exclusion is only added along with the manhole condition; with no
				// profile manholes the where clause is empty.
				if (pipeIds.Length > 0)
				{
					queryWhereClause += string.Format(" AND NOT {0} IN ({1})", m_pipeElement.Fields.FindESRIName(PIPE_ID),
					                                  pipeIds);
				}
			}
			IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
				FOGCursor.MakeFieldsList(m_pipeElement, true, true, FROM_MANHOLE_ID, TO_MANHOLE_ID, PIPE_ID),
				queryWhereClause);
			// Select the pipes connected to the profile manholes
			using (FOGCursor pipeCrossingFeatureCursor = FOGCursor.MakeSearchCursor(m_pipeElement.ESRIFeatureClass, queryFilter, true))
			{
				foreach (IFeature pipeFeature in pipeCrossingFeatureCursor.Features)
				{
					string pipeId = m_pipeElement.GetRowValue<string>(pipeFeature, PIPE_ID);
					if (pipeFeature.Shape != null && !pipeFeature.Shape.IsEmpty && !string.IsNullOrEmpty(pipeId))
					{
						var pipeGeometry = (IPolyline)pipeFeature.ShapeCopy;
						string fm = m_pipeElement.GetRowValue<string>(pipeFeature, FROM_MANHOLE_ID) ?? string.Empty;
						string tm = m_pipeElement.GetRowValue<string>(pipeFeature, TO_MANHOLE_ID) ?? string.Empty;
						IPoint fmGeometry;
						IPoint tmGeometry;
						// Missing manholes are passed as null, and the direction is worked out
						// from whichever end points are known.
						bool isDirectionFromTo = GeometryUtils.IsPolylineDirectionFromTo(pipeGeometry, 
							manholeGeometryMap.TryGetValue(fm, out fmGeometry) ? fmGeometry : null, 
							manholeGeometryMap.TryGetValue(tm, out tmGeometry) ? tmGeometry : null);
						// Note that the following values are for SEWER PIPE SYSTEM! Not for other possible pipe-related systems. 
						// To make it flexible for any third-copy pipe-related system, the manhole will do the maintenance of angles.
						PipeInManholeArray pipeArray;
						if (manholePidMap.TryGetValue(fm, out pipeArray))
						{
							double fromAngle = CalculateFromToAngles(pipeGeometry, isDirectionFromTo);
							pipeArray.Add(pipeId, fromAngle);
						}
						// A pipe with both ends at profile manholes gets an angle at each one, and
						// the to-angle uses the opposite direction flag.
						if (manholePidMap.TryGetValue(tm, out pipeArray))
						{
							double toAngle = CalculateFromToAngles(pipeGeometry, !isDirectionFromTo);
							pipeArray.Add(pipeId, toAngle);
						}
					}
				}

				foreach (IManholeObject manholeObject in ProfileDatasetObject.Manholes)
				{
					PipeInManholeArray pipeArray;
					if (manholePidMap.TryGetValue(manholeObject.ID, out pipeArray))
					{
						// The arrays are only copied once all pipes have been read, so each
						// manhole receives its complete list.
						manholeObject.PipesInManhole.CopyFrom(pipeArray);
					}
				}
			}
		}

		/// <summary>
		/// Calculates the angle of the pipe at its start or end, where the vertex matches the manhole location.
		/// </summary>
		/// <returns>The angle of the tangent at the pipe's start or end.</returns>
		private double CalculateFromToAngles(IPolyline polyline, bool isFromAngle)
		{
			try
			{
				//Start Point of manhole is the start point of pipe polyline.
				GeometryUtils.Project(polyline, CurrentMapSpatialReference);

				ILine directionLine = isFromAngle ? GeometryUtils.CreateStartTangent(polyline) : GeometryUtils.CreateEndTangent(polyline);
				// The end tangent points away from the manhole, so PI is added to turn it back
				// toward the pipe; the from-tangent already leaves the manhole and keeps its own
				// angle.
				double angle = isFromAngle ? directionLine.Angle : Math.PI + directionLine.Angle;

				if (isFromAngle)
				{
					// A from-tangent heading toward smaller X but reporting an angle within plus
					// or minus PI/2 is flipped by PI so the angle agrees with the real heading; a
					// vertical line heading down is treated the same way below.
					if (directionLine.FromPoint.X > directionLine.ToPoint.X && Math.Abs(angle) < Math.PI/2.0)
					{
						angle += Math.PI;
					}
					if (directionLine.FromPoint.X == directionLine.ToPoint.X && directionLine.FromPoint.Y > directionLine.ToPoint.Y && Math.Abs(angle) < Math.PI / 2.0)
					{
						angle += Math.PI;
					}
				}

				// Only one full turn is removed, so a result of 2*PI + 0.5 becomes 0.5, while
				// negative angles from the tangent are left negative.
				return angle < 2 * Math.PI ? angle : angle - 2 * Math.PI;
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to calculate from and to angles", ex);
			}
		}

		private IList<IPoint> GenerateCrossingPoints(IPolyline pipeGeometry, IPolyline projectedProfilePolyline,
		                                             double toleranceOfProximity)
		{
			var intersectionPoints = new List<IPoint>();
			
			// The pipe geometry is projected in place into the profile path's reference so
			// distances can be compared with the profile polyline.
			GeometryUtils.Project(pipeGeometry, ProfilePath.SpatialReference);

			// Some profile lines only pass the start part of a pipe, so the intersectionPoints alone would not include boundaries (from-to points)
			// Here we also get the FromPoint and ToPoint of each pipe geometry, and test if they should be the crossing point
			IGeometry intersection = ((ITopologicalOperator) projectedProfilePolyline).Intersect(pipeGeometry, esriGeometryDimension.esriGeometry0Dimension);
			if (! intersection.IsEmpty)
			{
				if (intersection is IPointCollection)
				{
					var collectionOfIntersection = (IPointCollection) intersection;
					for (int i = 0; i < collectionOfIntersection.PointCount ; i ++)
					{
						intersectionPoints.Add(collectionOfIntersection.get_Point(i));
					}
				}
				else if (intersection is IPoint)
				{
					intersectionPoints.Add((IPoint)intersection);
				}
			}
			
			bool isFromPointSelected = false;
			bool isToPointSelected = false;
			foreach (var intersectionPoint in intersectionPoints)
			{
				// These flags record whether an intersection already lies on a pipe end, so that
				// end is not added again below.
				isFromPointSelected |= (intersectionPoint.GetDistanceBetweenTwoPoints(pipeGeometry.FromPoint) < toleranceOfProximity);
				isToPointSelected |= (intersectionPoint.GetDistanceBetweenTwoPoints(pipeGeometry.ToPoint) < toleranceOfProximity);

				if (isFromPointSelected && isToPointSelected) break;
			}
			
			// An end that only touches the profile within tolerance may give no intersection point
			// at all, so it is added here when it is close enough to the profile line.
			if (! isFromPointSelected && ((IProximityOperator)projectedProfilePolyline).ReturnDistance(pipeGeometry.FromPoint) < toleranceOfProximity)
			{
				// if fromPoint also matches the profile, its manhole might already have been in the intersectionPoints (with x errors)
				// adding it here may cause some overlapping of points in a row, but won't produce errors
				AddNewPointAvoidingDuplications(pipeGeometry.FromPoint, intersectionPoints, toleranceOfProximity);
			}

			if (! isToPointSelected && ((IProximityOperator)projectedProfilePolyline).ReturnDistance(pipeGeometry.ToPoint) < toleranceOfProximity)
			{
				AddNewPointAvoidingDuplications(pipeGeometry.ToPoint, intersectionPoints, toleranceOfProximity);
			}

			return intersectionPoints;
		}

		private static void AddNewPointAvoidingDuplications(IPoint newPoint, List<IPoint> intersectionPoints, double toleranceOfProximity)
		{
			// A point within tolerance is replaced by a copy of the new point, otherwise the copy is added
			newPoint = GeometryUtils.CreateCopy(newPoint);
			for (int n = 0; n < intersectionPoints.Count; n++)
			{
				// The first stored point within tolerance is replaced by the pipe end point, so
				// the exact end point is kept instead of an intersection with small errors, and no
				// duplicate is added.
				if (intersectionPoints[n].GetDistanceBetweenTwoPoints(newPoint) < toleranceOfProximity)
				{
					intersectionPoints[n] = newPoint;
					return;
				}
			}
			intersectionPoints.Add(newPoint);
		}

		private IEnumerable<ICrossingPipeObject> ConvertCrossingPipeFeature(IFeature feature, IPoint crossingPointInFeatureSR, double proximityTolerance)
		{
			IList<ICrossingPipeObject> crossedPipes = new List<ICrossingPipeObject>();
			ISpatialReference currentMapSR = ProfilePath.SpatialReference;

			try
			{
				IPoint projectedCrossingPoint = GeometryUtils.CreateCopy(crossingPointInFeatureSR);
				// A feature without a shape produces no crossing.
				if (GeometryUtils.IsNullOrEmpty(feature.Shape))
				{
					return crossedPipes;
				}

				IPolyline crossingPipeInProjectSR = (IPolyline) GeometryUtils.CopyAndProject<IGeometry>(feature.Shape, currentMapSR);

				// The pipe geometry may not be digitized with from-to path. Reverse it if it is   
				string fromManholeId = m_pipeElement.GetRowValue<string>(feature, FROM_MANHOLE_ID) ?? string.Empty;
				string toManholeId = m_pipeElement.GetRowValue<string>(feature, TO_MANHOLE_ID) ?? string.Empty;

				IPoint fromManholeGeometry;
				m_cachedManholeGeometries.TryGetValue(fromManholeId, out fromManholeGeometry);
				IPoint toManholeGeometry;
				m_cachedManholeGeometries.TryGetValue(toManholeId, out toManholeGeometry);

				if (!GeometryUtils.IsPolylineDirectionFromTo(crossingPipeInProjectSR, fromManholeGeometry, toManholeGeometry))
				{
					crossingPipeInProjectSR.ReverseOrientation();
				}

				IFogObject fogPipeObject = Structure.ObjectGroupFactory.GetGroup(StructureConstants.Pipes.ELEMENT_NAME).GetObject(feature);

				// Need to check if this crossing pipe is crossing with a manhole
				// If not set a fix up value!
				if (fogPipeObject != null)
				{
					ICrossingPipeObject baseCrossingPipeInfo = ProfileElementsUpdater.CreateCrossingPipeObject(
						fogPipeObject, crossingPipeInProjectSR, crossingPointInFeatureSR);
					
					IList<IIndexedConstructObject<IManholeObject>> boundManholes = this.FindCrossedProfileManholes(
						fogPipeObject, crossingPipeInProjectSR, projectedCrossingPoint, proximityTolerance);
					
					// A profile can contain the same manhole more than once, so FindAllById can
					// return several indexed entries; the first one gets the base object and the
					// others get clones with their own FixUpX and index.
					if (boundManholes.Count > 0)
					{
						SetCrossingPipeBoundToManhole(baseCrossingPipeInfo, boundManholes[0]);
						crossedPipes.Add(baseCrossingPipeInfo);

						// If the pipe crossed multiple points in the same manhole, build clones for positioning
						for (int n = 1; n < boundManholes.Count; n ++)
						{ 
							crossedPipes.Add(new CrossingPipeObject(baseCrossingPipeInfo)
							                 {
								                 FixUpX = boundManholes[n].ConstructObject.FixUpX,
								                 BoundIndex = boundManholes[n].Index
							                 });
						}
					}
					else
					{
						//Only set the value for the crossing pipe whereby it doesn't terminate at a manhole...
						IPipeArray pipes = ProfileDatasetObject.Pipes;
						for (int index = 0; index < pipes.Count; index ++)
						{
							IPipeObject pipeObject = pipes[index];
							if (pipeObject.ID != null && pipeObject.AssociatedGeometry != null)
							{
								IPolyline pipeLine = (IPolyline)GeometryUtils.Project(GeometryUtils.CreateCopy(pipeObject.AssociatedGeometry), currentMapSR);

								double intersectingPointRatio = 0D; // rate number of fraction along the curve
								double distanceToCurve = 0D;
								bool isAlongCurve = false;
								IPoint closestPoint = new PointClass();
								IPoint intersectingPoint = null;

								pipeLine.QueryPointAndDistance(esriSegmentExtension.esriNoExtension, projectedCrossingPoint, false, 
								                               closestPoint, ref intersectingPointRatio, ref distanceToCurve, ref isAlongCurve);

								// Only profile pipes within tolerance of the crossing point take
								// the crossing; pipes further away are skipped.
								if (distanceToCurve < proximityTolerance)
								{
									intersectingPoint = closestPoint;
								}

								if (intersectingPoint != null && !intersectingPoint.IsEmpty)
								{
									double intersectingPipeDistance = GeometryUtils.GetDistanceAlongCurve(
										pipeLine, projectedCrossingPoint, true);

									// Every profile pipe near the crossing point gets its own
									// entry; after the first one is added the base object is
									// cloned so earlier entries are not overwritten.
									if (crossedPipes.Count > 0)
									{
										baseCrossingPipeInfo = new CrossingPipeObject(baseCrossingPipeInfo);
									}
									
									SetCrossingPipeBoundToPipe(baseCrossingPipeInfo, new IndexedConstructObject<IPipeObject>(index, pipeObject), intersectingPipeDistance);
									crossedPipes.Add(baseCrossingPipeInfo);
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}
			return crossedPipes;
		}

		private static void SetCrossingPipeBoundToPipe(
			ICrossingPipeObject crossingPipeObject, IIndexedConstructObject<IPipeObject> crossedIndexedPipe, double intersectingPointRatio)
		{
			IPipeObject crossedPipe = crossedIndexedPipe.ConstructObject;
			crossingPipeObject.IsBoundToManhole = false;
			crossingPipeObject.BoundId = crossedPipe.ID;
			crossingPipeObject.BoundIndex = crossedIndexedPipe.Index;
			// The ratio argument here receives a distance along the curve from the caller, and it
			// is multiplied by the pipe length to give PipeIntersectingPoint.
			crossingPipeObject.PipeIntersectingPoint = crossedPipe.Length * intersectingPointRatio;
			
			// When exactly one of the two flags is set, the crossed pipe runs backwards along the
			// profile, so the offset is taken back from its far end; for example FixUpNextX 120
			// and an intersecting point of 15 gives 105 instead of FixUpX + 15.
			crossingPipeObject.FixUpX = (crossedPipe.IsReverseOrientation ^ crossedPipe.IsPipeDigitizedAgainstLogicalDirection) 
				? crossedPipe.FixUpNextX - crossingPipeObject.PipeIntersectingPoint
				: crossedPipe.FixUpX + crossingPipeObject.PipeIntersectingPoint;
		}

		private static void SetCrossingPipeBoundToManhole(
			ICrossingPipeObject crossingPipeObject, IIndexedConstructObject<IManholeObject> crossedIndexedManhole)
		{
			IManholeObject boundManhole = crossedIndexedManhole.ConstructObject;
			crossingPipeObject.IsBoundToManhole = true;
			crossingPipeObject.BoundId = boundManhole.ID;
			crossingPipeObject.BoundIndex = crossedIndexedManhole.Index;
			crossingPipeObject.FixUpX = boundManhole.FixUpX;
		}

		private IList<IIndexedConstructObject<IManholeObject>> FindCrossedProfileManholes(
			IFogObject inputPipeObject, IPolyline pipeLine, IPoint crossingPoint, double proximityTolerance)
		{
			// The from end is checked first, so when both ends lie within tolerance of the
			// crossing point the from manhole wins.
			if (pipeLine.FromPoint.GetDistanceBetweenTwoPoints(crossingPoint) < proximityTolerance)
			{
				string manholeId = (string)inputPipeObject.GetValue(FROM_MANHOLE_ID);
				if (!string.IsNullOrEmpty(manholeId))
				{
					return ProfileDatasetObject.Manholes.FindAllById(manholeId);
				}
			}
			else if (pipeLine.ToPoint.GetDistanceBetweenTwoPoints(crossingPoint) < proximityTolerance)
			{
				string manholeId = (string)inputPipeObject.GetValue(TO_MANHOLE_ID);
				if (!string.IsNullOrEmpty(manholeId))
				{
					return ProfileDatasetObject.Manholes.FindAllById(manholeId);
				}
			}

			// An empty list means the crossing is not at a profile manhole, and the caller then
			// binds it to a profile pipe.
			return new List<IIndexedConstructObject<IManholeObject>>();
		}
	}

}
