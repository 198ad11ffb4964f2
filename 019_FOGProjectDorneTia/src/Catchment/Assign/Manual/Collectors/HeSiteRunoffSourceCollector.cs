/*
 * Selects the site areas of the target element that intersect a query geometry and that the runoff
 * dataset's assignable query allows. From these it drops every site that really intersects a
 * catchment area of CatchmentElement, unless a subclass marks that site as independently
 * assignable. The data flows through CollectIntersectingSiteArea, then
 * CollectSiteAreasToGeometryBag, then RemoveSitesIntersectingCatchments, which refills the
 * selected list in place. Setting RunoffDataset also sets TargetElement and IdField, so it and
 * CatchmentElement must be set before GetSelectedRows is called.
 */
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Catchment.Assignment.Manual;
using FOG.Project.Catchment.Assignment.Manual.Model;

namespace FOG.Project.DorneTia.Catchment.Assign.Manual.Collectors
{
	/// <summary>
	/// Collects the rows in a single element, whether they have the same name or separate names.
	/// </summary>
	public class HeSiteRunoffSourceCollector : FogAssignEntityCollector
	{
		public IFogElement CatchmentElement { get; set; }

		/// <summary>
		/// Pairs a selected name with its geometry taken from the bag after projection, so the
		/// overlap tests compare site and catchment shapes in the same spatial reference.
		/// </summary>
		private class SelectedNameForIntersectionCheck
		{
			public ISimplifiedRowName Name { get; set; }

			public IGeometry AdaptedGeometry { get; set; }
		}


		public override IFogManualAssignmentNames GetSelectedRows(IGeometry queryGeometry, CursorOptions options)
		{
			if (queryGeometry.IsNullOrEmpty())
				return new FogManualAssignmentNames();

			var featureLayer = TargetElement.ESRIFeatureLayer;
			// When options are given the search runs through the layer, so the layer must be valid
			// and selectable. With None the search uses the feature class, and this check is
			// skipped.
			if (options != CursorOptions.None && !IsValidAndSelectable(featureLayer))
				return new FogManualAssignmentNames();

			var selectedNames = CollectIntersectingSiteArea(queryGeometry, options);

			// The bag is built even when nothing was selected, so the release below always has an
			// object to release.
			var siteGeometryBag = CollectSiteAreasToGeometryBag(selectedNames);

			if (selectedNames.Any())
				RemoveSitesIntersectingCatchments(selectedNames, siteGeometryBag);

			CommonUtils.ReleaseComObject(siteGeometryBag);

			return selectedNames;
		}

		private void RemoveSitesIntersectingCatchments(FogManualAssignmentNames selectedNames, IGeometryBag siteGeometryBag)
		{
			// The same bag is viewed as a collection so that its geometries can be read by
			// position.
			var siteGeometryCollection = (IGeometryCollection)siteGeometryBag;

			// The bag is projected into the catchment element's spatial reference before its
			// geometries are read out and compared with catchment areas.
			siteGeometryBag.Project(CatchmentElement.ESRISpatialReference);

			var spatialIndex = (ISpatialIndex)siteGeometryBag;
			// Indexing is enabled and the index is invalidated after the projection, so the
			// spatial filter below uses an index built on the projected coordinates.
			spatialIndex.AllowIndexing = true;
			spatialIndex.Invalidate();

			// The pairing depends on the bag holding the geometries in the same order as
			// selectedNames, as CollectSiteAreasToGeometryBag adds them; the element index selects
			// the matching geometry.
			var namesToSitesByGeometry = selectedNames
			                             .Select((t, geometryCount) => new SelectedNameForIntersectionCheck
			                                                           {
				                                                           Name = t,
				                                                           AdaptedGeometry = siteGeometryCollection.Geometry[geometryCount]
			                                                           })
			                             .ToList();

			// Filtering with the whole bag reads only the catchments that touch at least one
			// selected site.
			var filter = GdbUtils.CreateSpatialFilter(siteGeometryBag, CatchmentElement.ESRIFeatureClass);
			filter.SubFields = FOGCursor.MakeFieldsList(CatchmentElement, true, true);

			using (FOGCursor cursor = FOGCursor.MakeSearchCursor(CatchmentElement.ESRIFeatureClass, filter, true))
			{
				foreach (var catchmentArea in cursor.Features)
				{
					var area = (IPolygon)catchmentArea.ShapeCopy;
					// After RemoveAt the following entries move down by one place, and i-- makes
					// the next check use the same index. For example, removing B from [A, B, C] at
					// index 1 moves C to index 1, and C is checked next.
					for (int i = 0; i < namesToSitesByGeometry.Count; i++)
					{
						if (IsIndependentlyAssignableArea(namesToSitesByGeometry[i].Name)) continue;

						var site = namesToSitesByGeometry[i].AdaptedGeometry;

						if (site.IsReallyIntersectingArea(area))
						{
							namesToSitesByGeometry.RemoveAt(i);
							i--;
						}
					}

					// This pass runs from the end, so a removal never moves an entry that has not
					// yet been checked.
					for (int i = namesToSitesByGeometry.Count - 1; i >= 0; i--)
					{
						if (namesToSitesByGeometry.Count <= 0) break;

						if (!IsIndependentlyAssignableArea(namesToSitesByGeometry[i].Name))
						{
							var geometry = namesToSitesByGeometry[i].AdaptedGeometry;
							if (geometry.IsReallyIntersectingArea(area))
								namesToSitesByGeometry.RemoveAt(i);
						}
					}

					CommonUtils.ReleaseComObject(area);
					// Once no candidate sites are left, the remaining catchments are not read.
					if (namesToSitesByGeometry.Count == 0)
						break;
				}
			}

			CommonUtils.ReleaseComObject(filter);

			// The caller's own result object is cleared and refilled with the sites that remain,
			// so the object returned by GetSelectedRows carries the filtered set.
			selectedNames.Clear();
			foreach (var site in namesToSitesByGeometry)
				selectedNames.Add(site.Name);
		}

		/// <summary>
		/// The base version returns false, so every site is tested against the catchments. An
		/// override that returns true keeps a site even when it overlaps a catchment.
		/// </summary>
		protected virtual bool IsIndependentlyAssignableArea(ISimplifiedRowName rowName)
		{
			return false;
		}

		private IGeometryBag CollectSiteAreasToGeometryBag(System.Collections.Generic.IEnumerable<ISimplifiedRowName> selectedNames)
		{
			var geometryBag = new GeometryBag
			                  {
				                  SpatialReference = TargetElement.ESRISpatialReference
			                  };

			var siteGeometryCollection = (IGeometryCollection)geometryBag;
			// Each name is cast to SimplifiedRowNameWithGeometry, so a name of any other type
			// throws here. The geometry is copied, so the bag does not share the row's shape.
			foreach (SimplifiedRowNameWithGeometry selectedFeature in selectedNames)
				siteGeometryCollection.AddGeometry(selectedFeature.Geometry.CreateCopy(), ref GeometryUtils.Missing, ref GeometryUtils.Missing);
			return geometryBag;
		}

		private FogManualAssignmentNames CollectIntersectingSiteArea(IGeometry queryGeometry, CursorOptions options)
		{
			var selectedNames = new FogManualAssignmentNames();

			var targetElementFL = TargetElement.ESRIFeatureLayer;
			var targetElementFC = TargetElement.ESRIFeatureClass;
			queryGeometry = queryGeometry.CreateCopy().Project(targetElementFC);
			// The spatial filter keeps the runoff dataset's where clause, so only assignable sites
			// are found.
			var filter = CreateCompatibleSpatialFilter(queryGeometry);

			// ReSharper disable once ConvertToUsingDeclaration
			using (FOGCursor cursor = options == CursorOptions.None ? FOGCursor.MakeSearchCursor(targetElementFC, filter, true) : FOGCursor.MakeSearchCursor(targetElementFL, filter, true, options))
			{
				foreach (var feature in cursor.Features)
				{
					var name = (string)feature.GetRowValue(IdField.ESRIIndex);
					if (string.IsNullOrEmpty(name))
					{
						selectedNames.WereEmptyNamesFoundAndIgnored = true;
						continue;
					}

					// An override may return null; such a feature is skipped without setting the
					// empty-names flag.
					var row = CreateAreaRowDescription(feature);

					if (row != null)
						selectedNames.Add(row);
				}
			}

			// Both the filter and the projected copy of the query geometry are released here.
			CommonUtils.ReleaseComObjects(filter, queryGeometry);
			return selectedNames;
		}

		protected virtual SimplifiedRowNameWithGeometry CreateAreaRowDescription(IFeature feature)
		{
			var name = (string)feature.GetRowValue(IdField.ESRIIndex);

			return new SimplifiedRowNameWithGeometry(feature.OID, name)
			{
				Geometry = feature.ShapeCopy
			};
		}

		/// <summary>
		/// Gets or sets the runoff source dataset.
		/// </summary>
		public IHeRunoffSourceAssignmentDataset RunoffDataset
		{
			get { return m_runoffDataset; }
			// The setter also takes TargetElement and IdField from the dataset, so a null value
			// throws when its Element is read.
			set
			{
				m_runoffDataset = value;
				TargetElement = m_runoffDataset.Element;
				IdField = m_runoffDataset.IdField;
			}
		}

		private IHeRunoffSourceAssignmentDataset m_runoffDataset;

		private IQueryFilter CreateCompatibleSpatialFilter(IGeometry queryGeometry)
		{
			// Only the where clause of the dataset's all-assignable query is taken; it is combined
			// with an intersects test on the target element's shape field.
			IQueryFilter filter = RunoffDataset.CreateAllAssignableQuery();
			string where = filter.WhereClause;

			return GdbUtils.CreateSpatialFilter(string.Empty, where, queryGeometry, TargetElement.Fields.ShapeFieldName,
			                                    esriSpatialRelEnum.esriSpatialRelIntersects);
		}
	}
}
