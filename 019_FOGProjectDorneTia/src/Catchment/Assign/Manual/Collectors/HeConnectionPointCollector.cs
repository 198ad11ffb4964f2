/*
 * Finds the target element's features that match a query geometry spatially and whose type field
 * equals one configured sewer type, and returns each as an id name with a copy of its shape. A
 * null or empty query geometry gives an empty result. When cursor options are given, the feature
 * layer must also be valid and selectable, otherwise the result is empty. Features with an empty
 * id are left out, and the result's empty-names flag is set instead.
 */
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
	/// Provides the selection of the connection points in a single element, where they are
	/// determined by means of where clause filters.
	/// </summary>
	public sealed class HeConnectionPointCollector : FogAssignEntityCollector
	{
		public IFogField TypeField { get; set; }

		public HeSewerType SewerType { get; set; }

		public override IFogManualAssignmentNames GetSelectedRows(IGeometry queryGeometry, CursorOptions options)
		{
			var names = new FogManualAssignmentNames();

			if (!queryGeometry.IsNullOrEmpty())
			{
				var featureLayer = TargetElement.ESRIFeatureLayer;
				if (options == CursorOptions.None || IsValidAndSelectable(featureLayer))
				{
					var featureClass = TargetElement.ESRIFeatureClass;
					// A copy is projected into the feature class's spatial reference, so the
					// caller's geometry is not changed by the projection.
					queryGeometry = queryGeometry.CreateCopy().Project(featureClass);

					var subFields = FOGCursor.MakeFieldsList(TargetElement, true, true, IdField.InternalName, TypeField.InternalName);
					// The "d" format writes the enum as its integer value, so a sewer type with
					// value 2 gives "(<type field name>=2)".
					var whereClause = string.Format("({0}={1:d})", TypeField.ESRIName, SewerType);

					var filter = GdbUtils.CreateSpatialFilter(queryGeometry, featureClass);
					filter.SubFields = subFields;
					filter.WhereClause = whereClause;

					// Without cursor options the search goes to the feature class directly;
					// otherwise it goes through the layer with those options, which is why the
					// layer was checked above.
					var cursor = options == CursorOptions.None ? FOGCursor.MakeSearchCursor(featureClass, filter, true) : FOGCursor.MakeSearchCursor(featureLayer, filter, true, options);
					using (cursor)
						foreach (var feature in cursor.Features)
						{
							var name = (string)feature.GetRowValue(IdField.ESRIIndex);
							if (!string.IsNullOrEmpty(name))
							{
								var row = new SimplifiedRowNameWithGeometry(feature.OID, name)
								{
									Geometry = feature.ShapeCopy
								};
								names.Add(row);
							}
							else
								names.WereEmptyNamesFoundAndIgnored = true;
						}

					// The filter is released only after the cursor has been disposed.
					CommonUtils.ReleaseComObjects(filter);
				}
			}

			return names;
		}
	}
}
