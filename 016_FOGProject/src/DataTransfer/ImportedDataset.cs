/*
 * Wraps a table or feature class with an import content type taken from its geometry. Point,
 * multipoint, polyline and polygon feature classes get their own type, other geometries get None,
 * and a plain table gets Table.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
namespace FOG.Project.DataTransfer
{
	public class ImportedDataset
	{
		public ImportContentType DataType { get; private set; }
		public ITable Data { get; private set; }

		public ImportedDataset(ITable data)
		{
			// A feature class passed in as ITable is still classified by its shape type, not as a
			// table.
			if(data is IFeatureClass)
			{
				DataType = ConvertShapeType(((IFeatureClass)data).ShapeType);
			}
			else
			{
				DataType = ImportContentType.Table;
			}
			Data = data;
		}

		public ImportedDataset(IFeatureClass featureClass)
		{
			Data = (ITable)featureClass;
			DataType = ConvertShapeType(featureClass.ShapeType);
		}

		public static ImportContentType ConvertShapeType(esriGeometryType shapeType)
		{
			switch (shapeType)
			{
				case esriGeometryType.esriGeometryMultipoint:
					return ImportContentType.Multipoints;
				case esriGeometryType.esriGeometryPoint:
					return ImportContentType.Points;
				case esriGeometryType.esriGeometryPolygon:
					return ImportContentType.Polygons;
				case esriGeometryType.esriGeometryPolyline:
					return ImportContentType.Polylines;
				default:
					return ImportContentType.None;
			}
		}
	}
}
