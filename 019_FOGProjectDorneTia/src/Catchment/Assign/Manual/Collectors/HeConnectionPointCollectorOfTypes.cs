/*
 * Finds the target element's features that match a query geometry spatially and whose type field
 * holds any of several sewer types, and returns each as an id name with a copy of its shape.
 * Unlike the single-type collector, it always searches the feature class and never looks at the
 * cursor options or whether the layer is selectable. A null or empty query geometry gives an empty
 * result, and empty ids are skipped and flagged.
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
	/// Provides the selection of the connection points in a single element, where they are
	/// determined by means of where clause filters.
	/// </summary>
	public class HeConnectionPointCollectorOfTypes : FogAssignEntityCollector
	{
		public IFogField TypeField { get; set; }

		public HeSewerType[] SewerTypes { get; set; }

		public override IFogManualAssignmentNames GetSelectedRows(IGeometry queryGeometry, CursorOptions options)
		{
			var names = new FogManualAssignmentNames();

			if (!queryGeometry.IsNullOrEmpty())
			{
				// A copy is projected into the element's spatial reference, so the caller's
				// geometry is left as it was.
				queryGeometry = GeometryUtils.Project(queryGeometry.CreateCopy(), TargetElement.ESRISpatialReference);
				var subFields = FOGCursor.MakeFieldsList(TargetElement, true, true, IdField.InternalName, TypeField.InternalName);
				// Duplicate types are dropped and each is cast to short and then widened to int,
				// so the types {2, 2, 5} give the list 2, 5 for the type-field condition.
				var whereClause = FogQueryConstructor.NumericFieldInList(TypeField.ESRIName, SewerTypes.Distinct().Select<HeSewerType, int>(sewerType => (short)sewerType));

				var filter = GdbUtils.CreateSpatialFilter(queryGeometry, TargetElement.ESRIFeatureClass);
				filter.SubFields = subFields;
				filter.WhereClause = whereClause;

				// The cursor is disposed at the end of the loop, before the filter is released
				// below.
				using (FOGCursor cursor = FOGCursor.MakeSearchCursor(TargetElement.ESRIFeatureClass, filter, true))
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

				CommonUtils.ReleaseComObjects(filter);
			}

			return names;
		}
	}
}
