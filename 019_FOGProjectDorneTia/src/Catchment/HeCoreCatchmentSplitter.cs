/*
 * Splits runoff catchments along a boundary geometry and rebuilds the pieces as new catchment
 * rows, carrying over connection table rows and boundary points. SplitCatchments drives a fixed
 * sequence over one shared AllCatchmentsSplitContexts: it collects per-area-type contexts, deletes
 * the originals, adds shared vertices between new pieces, finds existing catchments of compatible
 * area types crossed by the splitting geometry, and then inserts the pieces. Area types are
 * compatible when they share a group in Structure.RunoffAreaTypes. Subclasses supply the attribute
 * recalculation for each piece and extra filter limits for the other area types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Common.Properties;
using FOG.Interfaces.Exceptions;
using FOG.Project.Catchment;
using FOG.Project.Catchment.Split;
using FOG.Project.DorneTia.Catchment.Assign;
using FOG.Project.DorneTia.Catchment.Construction;

namespace FOG.Project.DorneTia.Catchment
{
	/// <summary>
	/// ProjectSettings and CatchmentShapeDensifier are used during a split and must be set by then.
	/// CatchmentCreator is cast to HeCoreAreaCreator without a check, so any other creator type
	/// makes insertion throw.
	/// </summary>
	public abstract class HeCoreCatchmentSplitter : FogCatchmentSplitter
	{
		public IGeneralProjectSettings ProjectSettings { get; set; }
		public HeCatchmentShapeDensifier CatchmentShapeDensifier { get; set; }

		/// <summary>
		/// Each step reads what earlier steps stored in the shared context; for example, creation
		/// uses the OIDs marked by the scope estimate to add boundary points, so the order cannot
		/// be changed. Any exception, including one raised after the deletions, is rethrown as
		/// FogCatchmentException with the original exception as inner.
		/// </summary>
		public override Dictionary<string, string[]> SplitCatchments(IFogRunoffSourceAreaType areaType, IPolycurve splittingGeometry)
		{
			try
			{
				var totalSplitContext = CollectSplitTaskContext(splittingGeometry);
				DeleteSplittedCatchments(totalSplitContext);
				UpdateNewAreaGeometryWithBoundaryPoints(totalSplitContext);
				EstimateBoundaryPointsUpdateScope(totalSplitContext);
				CreateSplitResultantCatchments(totalSplitContext);
				return CollectCreatedIdsByClass(totalSplitContext);
			}
			catch (Exception ex)
			{
				throw new FogCatchmentException(Resources.CANT_SPLIT_CATCHMENT, ex);
			}
		}

		/// <summary>
		/// Gives new pieces shared vertices with the new pieces they touch, both within their own
		/// area type and across compatible types. The densifier locates the points, and they are
		/// inserted into the other piece's stored geometry. Because pieces are handled in turn, a
		/// piece edited earlier can later act as the source geometry for another piece.
		/// </summary>
		private void UpdateNewAreaGeometryWithBoundaryPoints(AllCatchmentsSplitContexts totalSplitContext)
		{
			foreach (var areaType in totalSplitContext.AreaTypesAffected)
			{
				var context = totalSplitContext.GetContext(areaType);
				foreach (var newid in context.NewCatchmentIds)
				{
					var newgeometry = context.GetNewAreaGeometry(newid);
					foreach (var extraAreaType in GetCompatibleAreaTypes(areaType))
					{
						// A compatible type without a split context has no new pieces, so a null
						// context is expected and skipped.
						var extraContext = totalSplitContext.GetContext(extraAreaType);
						if (extraContext == null)
						{
							continue;
						}

						// A fresh copy is taken before each projection so the current piece's
						// stored geometry is never reprojected into another type's spatial
						// reference.
						newgeometry = newgeometry.CreateCopy();
						newgeometry.Project(extraAreaType.Element.ESRIFeatureClass);
						// The envelope test is a cheap prefilter; only pieces whose envelopes meet
						// are passed to the densifier.
						var newgeometryenvelope = (IRelationalOperator)newgeometry.Envelope;
						foreach (var existingid in extraContext.NewCatchmentIds)
						{
							// The compatible types include the piece's own type, so the piece must
							// skip itself.
							if ((existingid == newid) && ReferenceEquals(extraContext.AreaType, context.AreaType))
							{
								continue;
							}
							var existinggeometry = extraContext.GetNewAreaGeometry(existingid);
							if (existinggeometry.IsEmpty)
							{
								continue;
							}
							if (newgeometryenvelope.Disjoint((IGeometry)existinggeometry.Envelope))
							{
								continue;
							}
							var pointcollection = CatchmentShapeDensifier.LocateBoundaryPoints(existinggeometry, newgeometry);
							if (pointcollection.IsEmpty)
							{
								continue;
							}
							// The points are inserted into the stored new geometry itself.
							var modifiablegeometry = (existinggeometry as IPolycurve);
							CatchmentShapeDensifier.TryExtraBoundaryPointsToArea(modifiablegeometry, pointcollection as IPointCollection);
						}
					}
				}
			}
		}

		/// <summary>
		/// For each compatible type not yet marked, records the OIDs of existing features that
		/// intersect the splitting geometry, narrowed by the subclass's extra filter. A type is
		/// marked before it is searched, so a type compatible with several split types is queried
		/// only once.
		/// </summary>
		private void EstimateBoundaryPointsUpdateScope(AllCatchmentsSplitContexts totalSplitContext)
		{
			var oidsToProcess = totalSplitContext.PotentiallyInvolvedCatchmentOids;
			foreach (var areaType in totalSplitContext.AreaTypesAffected)
			{
				foreach (var extraAreaType in GetCompatibleAreaTypes(areaType))
				{
					if (oidsToProcess.IsAreaTypeInvolved(extraAreaType))
					{
						continue;
					}
					oidsToProcess.MarkAreaTypeAsInvolved(extraAreaType);
					var extraElement = extraAreaType.Element;
					// The copy keeps the shared SplittingGeometry in its own spatial reference for
					// the other area types.
					var projectedspliittinggeometry = totalSplitContext.SplittingGeometry.CreateCopy();
					projectedspliittinggeometry.Project(extraElement.ESRIFeatureClass);
					var spatialFilter = GdbUtils.CreateSpatialFilter(string.Empty, string.Empty, projectedspliittinggeometry,
						extraElement.Fields.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);
					AddExtraAreaTypeLimitationsToFilter(extraAreaType, spatialFilter);
					// With a recycling cursor the feature object is reused, so only its OID is
					// read inside the loop.
					using (var fcurs = FOGCursor.MakeSearchCursor(extraElement.ESRIFeatureClass, spatialFilter, recycling: true))
					{
						foreach (var feature in fcurs.Features)
						{
							oidsToProcess.AddPotentiallyInvolvedOid(extraAreaType, feature.OID);
						}
					}
				}
			}
		}

		/// <summary>
		/// Inserts one piece, records its OID, and adds its vertices to the existing catchments it
		/// touches. If the creator applies connection table rows from the parameters, nothing else
		/// happens. Otherwise, when the project setting asks for it, the piece is auto-assigned
		/// using the name and no-runoff flag returned by the insert.
		/// </summary>
		private void CreateSplitResultCatchment(SplitCatchmentContext splitContext, IGeometry geometry,
			ISimpleParametersDictionary parameters, AllCatchmentsSplitContexts allSplitContexts)
		{
			try
			{
				var areaType = splitContext.AreaType;

				string catchmentName;
				bool noRunoff;
				var oid = ((HeCoreAreaCreator)CatchmentCreator).InsertNewCatchmentRow(areaType, geometry, parameters, out catchmentName, out noRunoff);
				splitContext.NewCatchmentOids.Add(oid);

				AddExtraBoundaryPointsToExistingCatchmentsAfterSplit(areaType, geometry, allSplitContexts);

				// Auto-assignment runs only for pieces whose connection rows were not applied.
				if (((HeCoreAreaCreator)CatchmentCreator).TryApplyConnectionTableRows(parameters))
				{
					return;
				}

				if (ProjectSettings.AutoAssignCatchmentsAfterCreating)
				{
					((HeCoreAreaCreator)CatchmentCreator).PerformPostCreateAssign(new HeSimplifiedRunoffSource(catchmentName) { Geometry = geometry, AreaType = areaType, NoRunoff = noRunoff });
				}
			}
			catch (Exception ex)
			{
				throw new FogCatchmentException(Resources.CANT_CREATE_CATCHMENT, ex);
			}
		}

		/// <summary>
		/// Flattens every group that contains the given type, so the result includes that type and
		/// can repeat types that belong to several such groups. The query is deferred and is
		/// re-evaluated on each enumeration.
		/// </summary>
		private IEnumerable<IFogRunoffSourceAreaType> GetCompatibleAreaTypes(IFogRunoffSourceAreaType currentlySelectedAreaType)
		{
			var allareatypes = from currentGroup in Structure.RunoffAreaTypes
							   where currentGroup.Contains(currentlySelectedAreaType)
							   from areaType in currentGroup
							   select areaType;
			return allareatypes;
		}

		/// <summary>
		/// Keys the result by each element's FOGName; if two affected types share a FOGName, the
		/// later one overwrites the earlier.
		/// </summary>
		private static Dictionary<string, string[]> CollectCreatedIdsByClass(AllCatchmentsSplitContexts totalSplitContext)
		{
			var createdidsdictionary = new Dictionary<string, string[]>();
			foreach (var areaType in totalSplitContext.AreaTypesAffected)
			{
				var element = areaType.Element;
				var context = totalSplitContext.GetContext(areaType);
				createdidsdictionary[element.FOGName] = context.NewCatchmentIds.ToArray();
			}
			return createdidsdictionary;
		}

		/// <summary>
		/// Each element is refreshed only after all of its pieces are inserted.
		/// </summary>
		private void CreateSplitResultantCatchments(AllCatchmentsSplitContexts totalSplitContext)
		{
			foreach (var areaType in totalSplitContext.AreaTypesAffected)
			{
				var splitCatchmentContext = totalSplitContext.GetContext(areaType);
				AddNewAreasToDataset(splitCatchmentContext, totalSplitContext);
				areaType.Element.Refresh();
			}
		}


		private void DeleteSplittedCatchments(AllCatchmentsSplitContexts totalSplitContext)
		{
			foreach (var areaType in totalSplitContext.AreaTypesAffected)
			{
				var splitCatchmentContext = totalSplitContext.GetContext(areaType);
				DeleteCatchments(splitCatchmentContext.CatchmentNamesToDelete);
			}
		}

		/// <summary>
		/// Builds one split context per searched area type: the selected item if there is one,
		/// otherwise every type in the selected group. For each type it locates the catchments to
		/// split with a projected copy of the splitting geometry. It then attaches the matching
		/// connection table rows to each catchment under ConnectionTableParameterKey.
		/// </summary>
		private AllCatchmentsSplitContexts CollectSplitTaskContext(IPolycurve splittingGeometry)
		{
			var totalSplitContext = new AllCatchmentsSplitContexts { SplittingGeometry = splittingGeometry };
			IEnumerable<IFogRunoffSourceAreaType> areatypestobesearched;
			if (Structure.RunoffAreaTypes.SelectedItem != null)
			{
				areatypestobesearched = Enumerable.Repeat(Structure.RunoffAreaTypes.SelectedItem, 1);
			}
			else
			{
				areatypestobesearched = Structure.RunoffAreaTypes.SelectedGroupContent;
			}
			var connElement = Structure[StructureConstants.ConnectionTable.ELEMENT_NAME];
			var areaDatasetNameField = connElement.Fields[HeStructureConstants.ConnectionTable.AREA_DATASET_NAME];
			var catchmentIdField = connElement.Fields[StructureConstants.ConnectionTable.CATCHMENT_ID];
			foreach (var areaType in areatypestobesearched)
			{
				var areaElement = areaType.Element;
				var projectedspliittinggeometry = splittingGeometry.CreateCopy();
				projectedspliittinggeometry.Calibrate(areaElement.ESRISpatialReference);
				projectedspliittinggeometry.Project(areaElement.ESRISpatialReference);
				SplitNamingStrategy.InitializeWithExistingIds(areaElement);
				var context = LocateCatchmentsToSplit(areaType, projectedspliittinggeometry);
				var idsofareastosplit = context.GetAllAreaToSplitIds().ToList();
				if (idsofareastosplit.Any())
				{
					// A single query fetches the rows for this dataset whose catchment ID is in
					// the list of IDs to split, instead of one query per area.
					var querystring = string.Format("({0}='{1}') AND ({2} IN ({3}))",
						areaDatasetNameField.ESRIName, areaElement.DBName, catchmentIdField.ESRIName,
						FOGCursor.CreateCommaSeparatedList(idsofareastosplit, true));
					var relevanttablerows = Structure.Catchment.GetConnectionTableRows(querystring);
					foreach (var idofareatosplit in idsofareastosplit)
					{
						var rowsrelatedtoarea = relevanttablerows.FindItemsByRunoffAreaID(idofareatosplit);
						var areatosplit = context.TryGetAreaToSplit(idofareatosplit);
						// AddNewAreasToDataset reads this same key from each piece's construction
						// parameters to find the original catchment's connection point.
						areatosplit.ConstructionParameters["ConnectionTableParameterKey"] = rowsrelatedtoarea;
					}
				}
				// Types where nothing is split are left out, so the later steps never see them.
				if (context.CatchmentNamesToDelete.Count > 0)
				{
					totalSplitContext.AddContext(context);
				}
			}
			return totalSplitContext;
		}

		/// <summary>
		/// For each new piece, clones its parameters so the pieces do not share one dictionary. It
		/// swaps the copied connection rows for one new row that links the piece to the original
		/// catchment's connection point, sets the ID, disables the dialog and records the parent
		/// area. The subclass then adjusts attributes before the row is inserted.
		/// </summary>
		private void AddNewAreasToDataset(SplitCatchmentContext splitCatchmentContext, AllCatchmentsSplitContexts totalSplitContext)
		{
			var areaType = splitCatchmentContext.AreaType;
			foreach (var newid in splitCatchmentContext.GetAllNewAreaIds())
			{
				var newArea = splitCatchmentContext.TryGetNewArea(newid);
				if (newArea == null)
				{
					throw new Exception("Area does not exist even though it's id is among valid ones");
				}
				var newGeometry = splitCatchmentContext.GetNewAreaGeometry(newid);
				var originalCatchmentId = splitCatchmentContext.GetOriginalAreaIdBySplitAreaId(newid);
				var parameters = splitCatchmentContext.TryGetConstructionParametersForNewArea(newid);
				// A piece without construction parameters is not inserted at all.
				if (parameters == null)
				{
					continue;
				}
				parameters = (ISimpleParametersDictionary)parameters.Clone();
				IFogConnectionTableRowCollection newtablerowset = null;
				if (parameters.TryGetValue("ConnectionTableParameterKey", out object rowstolocateconnectionpoint) && rowstolocateconnectionpoint is IFogConnectionTableRowCollection)
				{
					var matchingrows = ((IFogConnectionTableRowCollection)rowstolocateconnectionpoint).OfType<HeConnectionTableRow>();
					// Only the first row of the original catchment is carried over.
					Func<HeConnectionTableRow, bool> predicate = row => row.CatchmentID == originalCatchmentId;
					var connectionTableRow = matchingrows.FirstOrDefault(predicate);
					if (connectionTableRow != null)
					{
						newtablerowset = new HEConnectionTableRowCollection
						{
							new HeConnectionTableRow(-1, connectionTableRow.ConnectionPointID, connectionTableRow.AreaDatasetName,
								newid, connectionTableRow.Locked, true)
						};
					}
				}
				parameters[areaType.Element.Fields.IDFieldName] = newid;
				parameters["ShowDialog"] = false;
				// The key is overwritten even when no row matched, so it becomes null and the
				// piece never keeps the original's row collection.
				parameters["ConnectionTableParameterKey"] = newtablerowset;
				parameters["ParentAreaDescription"] = newArea.ParentArea;

				UpdateAreaAttributesAfterSplit(splitCatchmentContext, newid, newGeometry, parameters);

				CreateSplitResultCatchment(splitCatchmentContext, newGeometry, parameters, totalSplitContext);
			}
		}

		/// <summary>
		/// A polygon with several exterior rings becomes one polygon per exterior ring. Interior
		/// rings stay with the exterior ring that contains them.
		/// </summary>
		protected override IGeometry[] SplitMultipartGeometry(IGeometry geometry)
		{
			// Empty input, non-polygons and polygons with only one exterior ring go to the base
			// implementation.
			if (!GeometryUtils.IsNullOrEmpty(geometry) && (geometry.GeometryType == esriGeometryType.esriGeometryPolygon))
			{
				var originalPolygon = ((IPolygon)geometry);
				if (originalPolygon.ExteriorRingCount > 1)
				{
					var outputpolygons = new List<IGeometry>();
					// For example, a polygon with two islands, one of which holds a lake, becomes
					// two polygons, and the first of them has two rings.
					var geometrycollection = (IGeometryCollection)((IPolygon4)originalPolygon).ExteriorRingBag;
					for (int i = 0; i < geometrycollection.GeometryCount; i++)
					{
						var currentsubgeometry = geometrycollection.Geometry[i];
						// Each output takes the source spatial reference, and rings are copied so
						// the outputs share no ring objects with the input.
						var newpolygon = new PolygonClass { SpatialReference = geometry.SpatialReference };
						((IGeometryCollection)newpolygon).AddGeometry(currentsubgeometry.CreateCopy(), ref GeometryUtils.Missing, ref GeometryUtils.Missing);
						var interiorrings = (IGeometryCollection)((IPolygon4)originalPolygon).get_InteriorRingBag((IRing)currentsubgeometry);
						for (int j = 0; j < interiorrings.GeometryCount; j++)
						{
							((IGeometryCollection)newpolygon).AddGeometry(interiorrings.Geometry[j].CreateCopy(), ref GeometryUtils.Missing, ref GeometryUtils.Missing);
						}
						outputpolygons.Add(newpolygon);
					}
					return outputpolygons.ToArray();
				}
			}
			return base.SplitMultipartGeometry(geometry);
		}

		/// <summary>
		/// Adds a new piece's vertices to the existing catchments of each compatible type that
		/// touch it, limited to the OIDs found by EstimateBoundaryPointsUpdateScope and to the
		/// subclass limits. Types that are not marked, or have no OIDs, are skipped, which also
		/// keeps the IN list below from being empty.
		/// </summary>
		private void AddExtraBoundaryPointsToExistingCatchmentsAfterSplit(IFogRunoffSourceAreaType areaType, IGeometry geometry, AllCatchmentsSplitContexts totalSplitContext)
		{
			foreach (var extraareatype in GetCompatibleAreaTypes(areaType))
			{
				if (!totalSplitContext.PotentiallyInvolvedCatchmentOids.IsAreaTypeInvolved(extraareatype) ||
					!totalSplitContext.PotentiallyInvolvedCatchmentOids.GetPotentiallyInvolvedCatchments(extraareatype).Any())
				{
					continue;
				}
				var spatialFilter = GdbUtils.CreateSpatialFilter(string.Empty, string.Empty, geometry,
					extraareatype.Element.Fields.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelTouches);
				var idsofcatchmentstoupdate = totalSplitContext.PotentiallyInvolvedCatchmentOids.GetPotentiallyInvolvedCatchments(extraareatype);
				var oidsindollarseparatedlist = string.Join(",", (from i in idsofcatchmentstoupdate
																  select i.ToString()).ToArray());
				// For example, OIDs 12 and 40 with OID field OBJECTID give (OBJECTID IN (12,40)).
				spatialFilter.WhereClause = string.Format("({0} IN ({1}))", extraareatype.Element.Fields.OIDFieldName, oidsindollarseparatedlist);
				AddExtraAreaTypeLimitationsToFilter(extraareatype, spatialFilter);
				CatchmentShapeDensifier.AddExtraBoundaryPointsToAreasOfType(geometry, extraareatype, spatialFilter);
				CommonUtils.ReleaseComObject(spatialFilter);
			}
		}

		/// <summary>
		/// Scales a numeric parameter by a percentage; for example, 200 with percentage 25 becomes
		/// 200 * 25 / 100 = 50. A missing key changes nothing, and if the value cannot be converted
		/// to double the exception is swallowed and the old value stays.
		/// </summary>
		protected static void RecalculateAndSetParameter(ISimpleParametersDictionary parameters, string paramName, double percentage)
		{
			try
			{
				if (parameters.TryGetValue(paramName, out object outvalue))
				{
					parameters[paramName] = Convert.ToDouble(outvalue) * percentage / 100;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Called once per piece before insertion with the cloned parameters, so any changes made
		/// here end up in the new row.
		/// </summary>
		protected abstract void UpdateAreaAttributesAfterSplit(SplitCatchmentContext splitCatchmentContext, string newCatchmentId, IGeometry newCatchmentGeometry, ISimpleParametersDictionary parameters);
		/// <summary>
		/// Called before every search of a compatible type, both when OIDs are collected and when
		/// boundary points are added.
		/// </summary>
		protected abstract void AddExtraAreaTypeLimitationsToFilter(IFogRunoffSourceAreaType currentRunoffAreaType, ISpatialFilter spatialFilter);
	}
}
